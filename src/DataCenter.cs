/// <summary>
/// The figures of the run in play: the runner counts them, the game over screen banks and posts
/// them. MyCharacterController2 sets them back to zero when a run starts.
/// </summary>
public class DataCenter
{
	public static int totlMetersRun;
	public static int totalCoinsGain;
	public static int totlClimpWalls;
}

// MonoDevelop's default namespace for new scripts; SmoothFollow2 and SpawningBulding import it.
namespace AssemblyCSharp
{
}
