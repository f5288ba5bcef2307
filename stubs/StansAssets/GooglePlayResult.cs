// Stands in for the Google Play plugin: the outcome a games service event carries.
public class GooglePlayResult
{
	public bool isSuccess;
	public string message;

	public GooglePlayResult(bool isSuccess, string message)
	{
		this.isSuccess = isSuccess;
		this.message = message;
	}
}
