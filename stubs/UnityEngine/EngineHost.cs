// Stands in for the Unity engine: the host's part (frame loop, scenes, resources, queued input).
namespace UnityEngine
{
	public static class EngineHost
	{
	}
}
