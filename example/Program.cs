/*
 * Drives one scripted session end to end: it hooks Scenes.Build onto scene loads, seeds the
 * answers the SDK and remote config give, loads the first scene, and then alternates engine frames
 * with the calls a player, physics and the system would make. PlayMenu works in the menu scene,
 * and PlayGame loads the game scene and plays it. Main then returns to the menu and logs the coin
 * count and the rewind count read from PlayerPrefs.
 */
using System.Threading;
using IAP;
using ParkingGame.Gameplay;
using PluginAgents;
using Settings;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: the engine loads the first scene and runs frames; this plays one short session through
/// "loading", "menu" and "Game", sending what a player, the physics, the animations and the system would.
/// </summary>
public static class Program
{
	public static void Main()
	{
		// Subscribed before the first LoadScene; otherwise the first scene would load empty and
		// the Named lookups below would throw KeyNotFoundException.
		SceneManager.sceneLoaded += Scenes.Build;
		// What the channel SDK and the remote config answer on this device.
		Singleton<UnityCallSDK>.Instance.companyName = "melvolix games";
		UnityCallSDK.ReturnStrings["100"] = "1";
		UnityCallSDK.ReturnStrings["902"] = "0";
		PluginManager.RemoteParameters["VIDEO_AD_ITEM_COUNT_REWIND"] = "3";
		PluginManager.RemoteParameters["ENABLE_DEFAULT_BACKGROUND_BEHAVIOUR"] = "true";
		PluginManager.RemoteParameters["CUSTOM_BANNER_INTERVAL"] = "2";
		InstalledAppsBase.Instance.NotInstalledIDs = new string[] { "another.game" };
		SceneManager.LoadScene(Scenes.First);
		Frames(1);
		// The player closes the health notice.
		Scenes.Get<InitManager>("InitManager").jiankangonggaog();
		// Steps one frame at a time, with no frame limit, until the scene chain reaches the menu.
		while (!UnitySceneManager.CurrentSceneEquals(UnitySceneManager.MenuSceneName))
		{
			Frames(1);
		}
		PlayMenu();
		PlayGame();
		UnitySceneManager.LoadScene(UnitySceneManager.MenuSceneName);
		Frames(2);
		// Rewinds are read straight from PlayerPrefs under the enum's name, the key
		// StoreManager.AddGameItems writes.
		Debug.Log("== coins " + StoreManager.Instance.CurrencyCount + ", rewinds " + PlayerPrefs.GetInt(GameItemID.rewind.ToString()));
	}

	/// <summary>
	/// Each step calls Engine.RunFrame with 0.1 and then sleeps 5 ms, so Frames(40) passes 40 × 0.1
	/// = 4.0 in frame steps and waits at least 200 ms of real time.
	/// </summary>
	private static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Engine.RunFrame(0.1f);
			// Real time passes too, for the About page's downloads.
			Thread.Sleep(5);
		}
	}

	/// <summary>
	/// Uses only objects the menu scene built, so it must run while that scene is current; clicks
	/// go through Scenes.Click, and each window opened through MenuManager is closed again.
	/// </summary>
	private static void PlayMenu()
	{
		Frames(40);
		About about = Scenes.Get<About>("About");
		about.OpenBool();
		Frames(1);
		about.HideBool();
		Scenes.Click("jiesuo");
		Scenes.Click("jiesuo1");
		// AddCoins and AddRewind are ButtonCommands that Scenes.BuildMenu sets to 50 coins and to
		// the rewind item.
		Scenes.Click("AddCoins");
		Scenes.Click("AddRewind");
		Scenes.Named["Player"].SendMessage("PlaySpriteAnim", "run");
		Scenes.Named["Player"].SendMessage("ShowEffect");
		FlyScript.wingTrails = true;
		jishiqi.Instance.ShowDialog1("ok");
		jishiqi1.Instance.panding = true;
		Frames(12);
		Scenes.Open("Settings");
		Scenes.Close("Settings");
		Scenes.Open("Shop");
		StoreManager.Instance.BuyItem(IAPItemID.iap_no_ads);
		Scenes.Close("Shop");
		Scenes.Open("GameMode");
		GameSettings.Instance.levelSettings.GameMode = GameMode.Fun;
		Scenes.Close("GameMode");
		Scenes.Open("Levels");
		// UnlockLevel is a popup, so it opens over Levels without joining the window cycle.
		Scenes.Open("UnlockLevel");
		UnlockLevel.Instance.Unlock();
		Scenes.Close("UnlockLevel");
		Scenes.Close("Levels");
		SocialAgent.ShowSharePanel();
		SocialAgent.ShowRateThisApp();
		AdManager.ShowMoreGames();
		Scenes.Named["AgeAdaptation"].SetActive(false);
	}

	/// <summary>
	/// Mode and level are set before the game scene loads, since GameManager.LoadLevel reads them
	/// on Start to find the level's index.
	/// </summary>
	private static void PlayGame()
	{
		GameSettings.Instance.levelSettings.GameMode = GameMode.Kids;
		GameSettings.Instance.levelSettings.LevelName = "level1";
		UnitySceneManager.LoadScene(UnitySceneManager.GameSceneName);
		Frames(1);
		GameManager.Instance.StartGame();
		GameObject car = Scenes.Named["Car"];
		// Vehicle.Velocity reports this as speed 8, the length of (0, 0, 8).
		car.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 8f);
		Scenes.Named["Trials_ActionCamInTrigger"].SendMessage("OnTriggerEnter", car.GetComponent<Collider>());
		Frames(10);
		Scenes.Named["Trials_ActionCamInTrigger"].SendMessage("OnTriggerExit", car.GetComponent<Collider>());
		Scenes.Named["DragObserver"].SendMessage("OnMouseDown");
		PluginManager.ReturnFromBackground();
		ParkingGame.Waypoints.WaypointManager.Instance.PassWaypoint();
		// This crash either waits on a CRASH video or ends the game as Failed, depending on what
		// VideoAdRequest reports.
		CrashHandling.Instance.Crash();
		GameStateRecorder.Instance.Rewind();
		GameStateRecorder.Instance.StopRewind();
		Scenes.Named["Trials_ActionCamOutTrigger"].SendMessage("OnTriggerEnter", car.GetComponent<Collider>());
		Scenes.Open("PauseMenu");
		Scenes.Close("PauseMenu");
		// A successful finish stores 3 stars for the level unless a higher count is already saved.
		GameManager.Instance.FinishGame(GameResult.Successful, 3);
		Scenes.Click("DoubleReward");
		// RestartGame only reloads the level, so StartGame is called again to resume play.
		GameManager.Instance.RestartGame();
		GameManager.Instance.StartGame();
		// The second crash runs with the video outcome set to Failed, unlike the first.
		PluginManager.VideoOutcome = PluginManager.VideoResult.Failed;
		CrashHandling.Instance.Crash();
		Frames(2);
		// The custom element's close button.
		ShowInMode.Instance.HideElement();
	}
}
