/*
 * Wraps Unity's scene loading so listeners hear when a load starts and when it finishes, and
 * remembers which scene was active before the last load so PreviousSceneEquals can compare against
 * it.
 */
using System;
using UnityEngine.SceneManagement;

public static class UnitySceneManager
{
	public const string MenuSceneName = "menu";

	public const string GameSceneName = "Game";

	private static string previousSceneName;

	public static string CurrentSceneName
	{
		get
		{
			return SceneManager.GetActiveScene().name;
		}
	}

	public static event Action<string> LoadSceneStarted;

	private static void OnLoadSceneStarted(string sceneName)
	{
		if (LoadSceneStarted != null)
		{
			LoadSceneStarted(sceneName);
		}
	}

	public static event Action<string> LoadSceneFinished;

	private static void OnLoadSceneFinished(string sceneName)
	{
		if (LoadSceneFinished != null)
		{
			LoadSceneFinished(sceneName);
		}
	}

	public static bool CurrentSceneEquals(string sceneName)
	{
		return CurrentSceneName == sceneName;
	}

	public static bool PreviousSceneEquals(string sceneName)
	{
		return previousSceneName == sceneName;
	}

	public static void LoadScene(string sceneName)
	{
		OnLoadSceneStarted(sceneName);
		// This is read before the load so it names the scene being left; until the first load the
		// field is null.
		previousSceneName = CurrentSceneName;
		SceneManager.LoadScene(sceneName);
		OnLoadSceneFinished(sceneName);
	}
}
