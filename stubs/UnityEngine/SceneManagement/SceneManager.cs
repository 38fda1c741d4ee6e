// A plain stand-in for the Unity engine's SceneManager: a load destroys what DontDestroyOnLoad did not keep
// and raises sceneLoaded, with which the host builds the scene's objects.
using System;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		private static Scene activeScene;

		public static event Action<Scene> sceneLoaded;

		public static Scene GetActiveScene()
		{
			return activeScene;
		}

		public static void LoadScene(string sceneName)
		{
			Engine.LoadScene(new Scene(sceneName));
		}

		internal static void SetActive(Scene scene)
		{
			activeScene = scene;
		}

		internal static void RaiseSceneLoaded(Scene scene)
		{
			if (sceneLoaded != null)
			{
				sceneLoaded(scene);
			}
		}
	}
}
