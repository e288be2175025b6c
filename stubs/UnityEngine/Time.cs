// Stand-in for UnityEngine.Time (Unity engine): plain, headless; every frame lasts 0.02 s of game time.
namespace UnityEngine
{
	/// <summary>Frame timing: fixed steps of 0.02 s, time scale 1.</summary>
	public sealed class Time
	{
		internal static int frames;

		internal static double now { get { return frames * 0.02; } }

		public static float time { get { return (float)now; } }

		public static float deltaTime { get { return 0.02f; } }

		public static float fixedDeltaTime { get { return 0.02f; } }

		public static float unscaledDeltaTime { get { return 0.02f; } }

		/// <summary>Game time too: the host's clock is its frames.</summary>
		public static float realtimeSinceStartup { get { return (float)now; } }
	}
}
