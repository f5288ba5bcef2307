// Stands in for the Facebook SDK: the answer of a graph call or dialog, its JSON text or an error.
public class FBResult
{
	public string Text;
	public string Error;

	public FBResult(string text, string error = null)
	{
		Text = text;
		Error = error;
	}
}
