// A plain stand-in for the Unity engine's Time: it advances only with the host's frames.
namespace UnityEngine
{
	public static class Time
	{
		private static double scaledTime;

		private static double unscaledTime;

		public static float timeScale = 1f;

		public static float time
		{
			get { return (float)scaledTime; }
		}

		public static float deltaTime { get; private set; }

		public static float unscaledDeltaTime { get; private set; }

		public static float realtimeSinceStartup
		{
			get { return (float)unscaledTime; }
		}

		internal static void Advance(float seconds)
		{
			// Unlike Unity, which caps deltaTime at maximumDeltaTime, this stub lets one 50 s
			// frame give deltaTime 50.
			deltaTime = seconds * timeScale;
			unscaledDeltaTime = seconds;
			scaledTime += deltaTime;
			unscaledTime += seconds;
		}

		internal static void Reset()
		{
			scaledTime = 0;
			unscaledTime = 0;
			deltaTime = 0f;
			unscaledDeltaTime = 0f;
			timeScale = 1f;
		}
	}
}
