// Stands in for the Facebook SDK: the callback that gets a graph call's or dialog's answer.
namespace Facebook
{
	public delegate void FacebookDelegate(FBResult result);
}
