using System.Collections.Generic;
using ParkingGame.Gameplay;
using Settings;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game as the example does. A device boots the game once, so the boot from the first scene to
/// "menu" runs once in this process, and what it showed is kept for the boot's own test; every test then
/// starts from a fresh scene and fresh PlayerPrefs.
/// </summary>
public static class Play
{
	public static float LoadingReachedAt;

	public static bool HealthNoticeShown;

	public static int SdkInitCount;

	public static List<string> AdsAtMenu;

	public static bool BannerAtMenu;

	private static bool booted;

	public static List<string> Events
	{
		get { return PluginManager.LoggedEvents; }
	}

	public static void Fresh(string scene)
	{
		if (!booted)
		{
			Boot();
		}
		// Leaves the last test's scene as the game leaves a scene, then starts anew.
		UnitySceneManager.LoadScene("");
		Engine.Restart();
		PlayerPrefs.DeleteAll();
		LevelSettings levelSettings = GameSettings.Instance.levelSettings;
		levelSettings.GameMode = GameMode.Kids;
		levelSettings.LevelName = "level1";
		levelSettings.GameplayType = GameplayType.SinglePlayer;
		PluginManager.RemoteParameters.Clear();
		PluginManager.LoggedEvents.Clear();
		PluginManager.LoggedEventParameters.Clear();
		PluginManager.ShownAds.Clear();
		PluginManager.AdsBlocked = false;
		PluginManager.AdsBlockedForGood = false;
		PluginManager.BannerShown = false;
		PluginManager.VideoOutcome = PluginManager.VideoResult.Watched;
		Singleton<UnityCallSDK>.Instance.companyName = null;
		UnityCallSDK.SentAds.Clear();
		UnityCallSDK.ReturnStrings.Clear();
		Billing.AnswersPaid = false;
		InstalledAppsBase.Instance.NotInstalledIDs = null;
		if (scene != null)
		{
			UnitySceneManager.LoadScene(scene);
		}
	}

	private static void Boot()
	{
		booted = true;
		SceneManager.sceneLoaded += Scenes.Build;
		PlayerPrefs.DeleteAll();
		SceneManager.LoadScene(Scenes.First);
		HealthNoticeShown = Scenes.Named["jiankang"].activeSelf;
		SdkInitCount = Singleton<UnityCallSDK>.Instance.InitCount;
		while (SceneManager.GetActiveScene().name == Scenes.First)
		{
			Engine.RunFrame(0.5f);
		}
		LoadingReachedAt = Time.time;
		Engine.RunFrame(0.5f);
		AdsAtMenu = new List<string>(PluginManager.ShownAds);
		BannerAtMenu = PluginManager.BannerShown;
	}

	public static void Frames(int count, float seconds = 0.1f)
	{
		for (int i = 0; i < count; i++)
		{
			Engine.RunFrame(seconds);
		}
	}
}
