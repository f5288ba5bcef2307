/*
 * Declares parameterless and single-argument callback delegates in the Facebook namespace.
 */
namespace Facebook
{
	public delegate void Callback();
	public delegate void Callback<T>(T value);
}
