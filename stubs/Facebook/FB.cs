// Stands in for the Facebook SDK's FB class: graph calls and the request dialog, answered by the
// local sign-in and in-memory graph kept in FacebookManager, on a later frame as from the network.
using System.Collections.Generic;
using Facebook;

public static class FB
{
	public static bool IsLoggedIn { get { return FacebookManager.Instance.LoggedIn; } }

	public static string UserId { get { return FacebookManager.Instance.UserID; } }

	public static void API(string query, HttpMethod method, FacebookDelegate callback, Dictionary<string, string> formData = null)
	{
		FacebookManager mgr = FacebookManager.Instance;
		mgr.Later(() => callback(mgr.AnswerGraph(query, method, formData)));
	}

	// The dialog lets the player pick friends; FacebookManager.InvitePicks is what the host or a test picks.
	public static void AppRequest(string message, string[] to, List<object> filters, string[] excludeIds,
		int? maxRecipients, string data, string title, FacebookDelegate callback)
	{
		FacebookManager mgr = FacebookManager.Instance;
		mgr.Later(() => callback(mgr.AnswerRequest()));
	}

	public static void Logout()
	{
		FacebookManager.Instance.Logout();
	}
}
