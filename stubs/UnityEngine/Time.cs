// Stands in for the Unity engine: Time, advanced by the host's frames.
namespace UnityEngine
{
	public static class Time
	{
		static float dt, uf, smooth, t, unscaledT, scale = 1f;
		internal static bool inFixed;
		/// <summary>
		/// Fixed and not public, whereas Unity's Time.fixedDeltaTime is a settable property with
		/// this default.
		/// </summary>
		internal const float fixedDeltaTime = 0.02f;
		public static float deltaTime { get { return inFixed ? fixedDeltaTime : dt; } }
		public static float smoothDeltaTime { get { return smooth; } }
		public static float unscaledDeltaTime { get { return uf; } }
		public static float time { get { return t; } }
		public static float realtimeSinceStartup { get { return unscaledT; } }
		public static int frameCount { get; private set; }
		public static float timeScale { get { return scale; } set { scale = value < 0 ? 0 : value; } }

		internal static void BeginFrame(float frame)
		{
			frameCount++;
			unscaledT += frame; uf = frame;
			dt = frame * scale;
			t += dt;
			smooth = frameCount == 1 ? dt : smooth + (dt - smooth) * 0.2f;
		}

		internal static void Reset() { dt = uf = smooth = t = unscaledT = 0; scale = 1; frameCount = 0; inFixed = false; }
	}
}
