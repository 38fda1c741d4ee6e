/*
 * Checks the analytics events the game logs by driving gameplay, windows, video ads, store and
 * social calls, then comparing the recorded log with an exact expected sequence. Each test starts
 * with Play.Fresh, which empties the recorded events, their parameters and the sent ads. Where a
 * test calls Fresh twice, it asserts or saves the first log before the second call.
 */
using System.Collections.Generic;
using IAP;
using ParkingGame.Gameplay;
using ParkingGame.Waypoints;
using PluginAgents;
using Settings;
using Xunit;

public class StatsTests
{
	/// <summary>
	/// Parameter suffix expected for Kids level1. The leading space and the key order must match
	/// how Log appends pairs, or every assertion using it fails.
	/// </summary>
	private const string Kids1 = " GameMode=Kids GameDifficulty=Normal Vehicle=Car Level=1 GameMode_Level=Kids_level1";

	/// <summary>
	/// Pairs Events[i] with LoggedEventParameters[i] by index, so both lists must grow together; a
	/// null entry leaves the bare name. For example, TRIES_FINISHED_LEVEL_1 with triesCount "2"
	/// becomes "TRIES_FINISHED_LEVEL_1 triesCount=2".
	/// </summary>
	private static string[] Log()
	{
		List<string> log = new List<string>();
		for (int i = 0; i < Play.Events.Count; i++)
		{
			string line = Play.Events[i];
			Dictionary<string, string> parameters = PluginManager.LoggedEventParameters[i];
			if (parameters != null)
			{
				foreach (KeyValuePair<string, string> pair in parameters)
				{
					line += " " + pair.Key + "=" + pair.Value;
				}
			}
			log.Add(line);
		}
		return log.ToArray();
	}

	private static int GameAds()
	{
		return UnityCallSDK.SentAds.FindAll(ad => ad == ADsID.GameXF).Count;
	}

	/// <summary>
	/// Runs one frame after the load so the new scene has updated once before the test acts on it.
	/// </summary>
	private static void Load(string scene)
	{
		UnitySceneManager.LoadScene(scene);
		Play.Frames(1);
	}

	[Fact]
	public void LevelLogsTriesAndRewindsOnFirstWinOnlyAndAnAdAtEachReload()
	{
		Play.Fresh("Game");
		Play.Frames(1);
		GameManager game = GameManager.Instance;
		game.StartGame();
		GameStateRecorder.Instance.Rewind();
		game.RestartGame();
		// Two waypoints passed before the failure place it in the second quarter of level 1.
		WaypointManager.Instance.PassWaypoint();
		WaypointManager.Instance.PassWaypoint();
		game.FinishGame(GameResult.Failed, 0);
		// Restarting with EndGameMenu open adds END_SCREEN_RETRY_LEVEL_1; the earlier restart,
		// with no menu open, did not.
		Scenes.Open("EndGameMenu");
		game.RestartGame();
		Scenes.Close("EndGameMenu");
		// On this first win, triesCount=2 (the two restarts) and rewindCount=1 follow FINISHED;
		// the second win adds neither.
		game.FinishGame(GameResult.Successful, 3);
		game.RestartGame();
		game.FinishGame(GameResult.Successful, 3);
		Assert.Equal(3, GameAds());
		// Leaving the won level logs BACK_TO_MAIN_MENU_SUCCESS. The Game load that follows is
		// never started, yet leaving it logs BACK_TO_MAIN_MENU_FAIL.
		Load("menu");
		Load("Game");
		Load("menu");
		Assert.Equal(new[] { "STARTED" + Kids1, "RESTARTED" + Kids1, "CRASHED" + Kids1, "FAILED_IN_SECOND_QUARTER_LEVEL_1", "RESTARTED" + Kids1, "END_SCREEN_RETRY_LEVEL_1", "FINISHED" + Kids1, "TRIES_FINISHED_LEVEL_1 triesCount=2", "REWINDS_USED_LEVEL_1 rewindCount=1", "RESTARTED" + Kids1, "FINISHED" + Kids1, "BACK_TO_MAIN_MENU_SUCCESS_LEVEL_1", "BACK_TO_MAIN_MENU_FAIL_LEVEL_1" }, Log());
	}

	[Fact]
	public void LeavingAnUnfinishedLevelLogsItsTriesAndProgress()
	{
		Play.Fresh(null);
		LevelSettings settings = GameSettings.Instance.levelSettings;
		settings.GameMode = GameMode.Fun;
		settings.LevelName = "level2";
		Load("Game");
		GameManager.Instance.StartGame();
		for (int i = 0; i < 3; i++)
		{
			WaypointManager.Instance.PassWaypoint();
		}
		GameManager.Instance.RestartGame();
		settings.LevelName = "level1";
		// Loading level1 over the restarted level2 first logs level2 as skipped, with its one
		// restart and its third-quarter progress, and then starts level1.
		Load("Game");
		GameManager.Instance.StartGame();
		GameManager.Instance.FinishGame(GameResult.Failed, 0);
		Load("menu");
		Assert.Equal(1, GameAds());
		// Fun level2 follows Kids' two levels and Fun level1.
		Assert.Equal(new[] { "STARTED GameMode=Fun GameDifficulty=Normal Vehicle=Car Level=4 GameMode_Level=Fun_level2", "RESTARTED GameMode=Fun GameDifficulty=Normal Vehicle=Car Level=4 GameMode_Level=Fun_level2", "TRIES_SKIPPED_LEVEL_2 triesCount=1", "FAILED_IN_THIRD_QUARTER_LEVEL_2", "STARTED GameMode=Fun GameDifficulty=Normal Vehicle=Car Level=3 GameMode_Level=Fun_level1", "CRASHED GameMode=Fun GameDifficulty=Normal Vehicle=Car Level=3 GameMode_Level=Fun_level1", "FAILED_IN_FIRST_QUARTER_LEVEL_1", "BACK_TO_MAIN_MENU_FAIL_LEVEL_1", "TRIES_SKIPPED_LEVEL_1 triesCount=0", "FAILED_IN_FIRST_QUARTER_LEVEL_1" }, Log());
	}

	[Fact]
	public void LoadingAnotherLevelInTheSceneLogsTheLeftLevelOnlyIfUnfinished()
	{
		Play.Fresh("Game");
		Play.Frames(1);
		LevelSettings settings = GameSettings.Instance.levelSettings;
		settings.LevelName = "level2";
		// The level1 loaded by Play.Fresh was never started, yet switching away logs it as skipped
		// with triesCount=1.
		GameManager.Instance.LoadLevel();
		GameManager.Instance.FinishGame(GameResult.Successful, 3);
		settings.LevelName = "level1";
		// Leaving the finished level2 logs its tries and rewinds, both 0, and no skip or quarter
		// events.
		GameManager.Instance.LoadLevel();
		Assert.Equal(new[] { "TRIES_SKIPPED_LEVEL_1 triesCount=1", "FAILED_IN_FIRST_QUARTER_LEVEL_1", "FINISHED" + Kids1, "TRIES_FINISHED_LEVEL_2 triesCount=0", "REWINDS_USED_LEVEL_2 rewindCount=0" }, Log());
	}

	[Fact]
	public void WindowsLogWhereTheyOpenAndWhatTheyOpenOver()
	{
		Play.Fresh("menu");
		Scenes.Open("Settings");
		Scenes.Close("Settings");
		Scenes.Open("Shop");
		Scenes.Close("Shop");
		Scenes.Open("Levels");
		Scenes.Open("UnlockLevel");
		Scenes.Close("UnlockLevel");
		UnlockLevel.Instance.Unlock();
		// Compared through Play.Events directly, since none of these menu events carries
		// parameters.
		Assert.Equal(new[] { "MAIN_MENU_OPTIONS", "MAIN_MENU_STORE", "UNLOCK_FOR_FREE_LEVEL_2", "VIDEO_AD_UNLOCK" }, Play.Events);
		Play.Fresh("Game");
		Play.Frames(1);
		// In Game, Shop over plain gameplay logs nothing, while over EndGameMenu it logs
		// END_SCREEN_STORE. UnlockLevel there logs END_SCREEN_NEXT for level 2.
		Scenes.Open("Shop");
		Scenes.Close("Shop");
		Scenes.Open("GameMode");
		Scenes.Close("GameMode");
		Scenes.Open("EndGameMenu");
		Scenes.Open("Shop");
		Scenes.Close("Shop");
		Scenes.Open("UnlockLevel");
		Scenes.Close("UnlockLevel");
		UnlockLevel.Instance.Unlock();
		Assert.Equal(new[] { "RESTART_GAME_MODE_OPENED" + Kids1, "END_SCREEN_STORE_LEVEL_1", "END_SCREEN_NEXT_LEVEL_2", "VIDEO_AD_SKIP_LEVEL" + Kids1 }, Log());
	}

	[Fact]
	public void ChoosingAModeInTheLoneModesWindowLogsPlayAndFirstLaunchOnce()
	{
		Play.Fresh("menu");
		LevelSettings settings = GameSettings.Instance.levelSettings;
		settings.GameMode = GameMode.Fun;
		// Only mode changes made while the GameMode window is open alone are logged. The Fun set
		// before it opens and the Kids set after Levels opens add nothing.
		Scenes.Open("GameMode");
		settings.GameMode = GameMode.Kids;
		settings.GameMode = GameMode.Fun;
		Scenes.Open("Levels");
		settings.GameMode = GameMode.Kids;
		Assert.Equal(new[] { "PLAY_BUTTON_KIDS", "PLAY_BUTTON_FIRST_LAUNCH_KIDS", "PLAY_BUTTON_FUN" }, Play.Events);
	}

	[Fact]
	public void VideoAdsLogEachOutcomeAndCrashVideosTheContinue()
	{
		Play.Fresh("menu");
		VideoAdRequest.Request(VideoAdRequest.VideoAdVariant.CRASH, () => { });
		Assert.Equal(new[] { "VIDEO_AD_REQUESTED", "VIDEO_AD_REQUESTED_CRASH", "VIDEO_AD_SUCCESS", "VIDEO_AD_SUCCESS_CRASH" }, Play.Events);
		Play.Fresh("Game");
		Play.Frames(1);
		PluginManager.VideoOutcome = PluginManager.VideoResult.Cancelled;
		Scenes.Named["DoubleReward"].SetActive(true);
		Scenes.Click("DoubleReward");
		PluginManager.VideoOutcome = PluginManager.VideoResult.Failed;
		VideoAdRequest.Request(VideoAdRequest.VideoAdVariant.CURRENCY_REWARD_DOUBLE, () => { });
		PluginManager.VideoOutcome = PluginManager.VideoResult.Watched;
		GameManager.Instance.StartGame();
		// The crash logs VIDEO_AD_CRASH and itself requests a CRASH video, so two CRASH request
		// sequences are expected. In each, VIDEO_AD_CONTINUE sits between request and success, and
		// play returns to Playing.
		CrashHandling.Instance.Crash();
		VideoAdRequest.Request(VideoAdRequest.VideoAdVariant.CRASH, () => { });
		Assert.Equal(GameState.Playing, GameManager.Instance.GameState);
		Assert.Equal(new[] { "VIDEO_AD_REQUESTED", "VIDEO_AD_REQUESTED_CURRENCY_REWARD_DOUBLE", "VIDEO_AD_CANCEL", "VIDEO_AD_CANCEL_CURRENCY_REWARD_DOUBLE", "VIDEO_AD_REQUESTED", "VIDEO_AD_REQUESTED_CURRENCY_REWARD_DOUBLE", "VIDEO_AD_FAIL", "VIDEO_AD_FAIL_CURRENCY_REWARD_DOUBLE", "STARTED" + Kids1, "VIDEO_AD_CRASH" + Kids1, "VIDEO_AD_REQUESTED", "VIDEO_AD_REQUESTED_CRASH", "VIDEO_AD_CONTINUE" + Kids1, "VIDEO_AD_SUCCESS", "VIDEO_AD_SUCCESS_CRASH", "VIDEO_AD_REQUESTED", "VIDEO_AD_REQUESTED_CRASH", "VIDEO_AD_CONTINUE" + Kids1, "VIDEO_AD_SUCCESS", "VIDEO_AD_SUCCESS_CRASH" }, Log());
	}

	[Fact]
	public void StoreMoreGamesShareAndRateLogWhereTheyAreAsked()
	{
		Play.Fresh("menu");
		Billing.AnswersPaid = true;
		Scenes.Open("Shop");
		StoreManager.Instance.BuyItem(IAPItemID.iap_level_Fun);
		AdManager.ShowMoreGames();
		Scenes.Close("Shop");
		Scenes.Get<MenuWindow>("Levels").isPopup = true;
		Scenes.Open("Levels");
		StoreManager.Instance.BuyItem(IAPItemID.iap_deluxe);
		Scenes.Close("Levels");
		// An unpaid purchase logs no PURCHASE_FINISHED. With no window open, store events report
		// menu_NONE and MORE_GAMES an empty menu.
		Billing.AnswersPaid = false;
		StoreManager.Instance.BuyItem(IAPItemID.iap_no_ads);
		AdManager.ShowMoreGames();
		SocialAgent.ShowSharePanel();
		SocialAgent.ShowRateThisApp();
		// Kept here because the next Play.Fresh clears the log.
		string[] menu = Log();
		Play.Fresh("Game");
		Play.Frames(1);
		// Before EndGameMenu opens, sharing logs nothing. Play.Fresh reset AnswersPaid, so
		// iap_more_time never finishes.
		SocialAgent.ShowSharePanel();
		Scenes.Open("EndGameMenu");
		StoreManager.Instance.BuyItem(IAPItemID.iap_more_time);
		AdManager.ShowMoreGames();
		SocialAgent.ShowSharePanel();
		SocialAgent.ShowRateThisApp();
		Assert.Equal(new[] { "MAIN_MENU_STORE", "STORE_POPUP_OPENED_iap_level_Fun MenuWindow=menu_Shop", "PURCHASE_STARTED_iap_level_Fun MenuWindow=menu_Shop", "PURCHASE_FINISHED_iap_level_Fun MenuWindow=menu_Shop", "MORE_GAMES menu=Shop", "STORE_POPUP_OPENED_iap_deluxe MenuWindow=menu_Popup_Levels", "PURCHASE_STARTED_iap_deluxe MenuWindow=menu_Popup_Levels", "PURCHASE_FINISHED_iap_deluxe MenuWindow=menu_Popup_Levels", "STORE_POPUP_OPENED_iap_no_ads MenuWindow=menu_NONE", "PURCHASE_STARTED_iap_no_ads MenuWindow=menu_NONE", "MORE_GAMES menu=", "MAIN_MENU_SHARE", "MAIN_MENU_RATE_ME" }, menu);
		Assert.Equal(new[] { "STORE_POPUP_OPENED_iap_more_time MenuWindow=Game_EndGameMenu", "PURCHASE_STARTED_iap_more_time MenuWindow=Game_EndGameMenu", "MORE_GAMES menu=EndGameMenu", "END_SCREEN_MORE_GAMES_LEVEL_1", "END_SCREEN_SHARE_LEVEL_1", "END_SCREEN_RATE_ME_LEVEL_1" }, Log());
	}
}
