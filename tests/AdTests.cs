/*
 * Xunit checks of the game's ad wiring. Every test starts from Play.Fresh, then drives scenes, the
 * game loop and PluginManager, and asserts on what PluginManager recorded: shown ads, cached
 * variants, banner state, ad blocking and popups. Replay runs one restart–start–finish round and
 * checks that play blocks ads and finishing unblocks them. Several tests write
 * PluginManager.RemoteParameters to change intervals and flags. One test swaps the current culture
 * and restores it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using IAP;
using ParkingGame.Gameplay;
using Settings;
using UnityEngine;
using Xunit;

public class AdTests
{
	private static GameManager Game
	{
		get { return GameManager.Instance; }
	}

	/// <summary>
	/// One full round: after RestartGame and StartGame, ads must be blocked, and FinishGame with
	/// the given result must unblock them again.
	/// </summary>
	private static void Replay(GameResult result)
	{
		Game.RestartGame();
		Game.StartGame();
		Assert.True(PluginManager.AdsBlocked);
		Game.FinishGame(result, 0);
		Assert.False(PluginManager.AdsBlocked);
	}

	[Fact]
	public void MenuArrivalShowsStartOrBackAdAndBannerWhileNoShopOrModeWindowIsOpen()
	{
		Play.Fresh("menu");
		// Arrival at the menu is expected to have cached every FullScreenVariant name, not only
		// the variant it shows.
		Assert.Superset(new HashSet<string>(Enum.GetNames(typeof(AdManager.FullScreenVariant))), PluginManager.CachedVariants);
		Assert.Equal(new[] { "GAME_START" }, PluginManager.ShownAds);
		Assert.Contains("GAME_START", PluginManager.CachedVariants);
		Assert.True(PluginManager.BannerShown);
		// The banner hides while Shop is open and stays hidden while GameMode opens and closes
		// over it; it returns only once Shop closes as well.
		Scenes.Open("Shop");
		Assert.False(PluginManager.BannerShown);
		Scenes.Open("GameMode");
		Scenes.Close("GameMode");
		Assert.False(PluginManager.BannerShown);
		Scenes.Close("Shop");
		Assert.True(PluginManager.BannerShown);
		// The exact single-item match after this load means the earlier GAME_START no longer
		// counts after Play.Fresh, and a menu reached from a level shows the back-to-menu ad
		// rather than the start ad.
		Play.Fresh("Game");
		UnitySceneManager.LoadScene("menu");
		Assert.Equal(new[] { "BACK_TO_MAINMENU" }, PluginManager.ShownAds);
		Assert.Contains("BACK_TO_MAINMENU", PluginManager.CachedVariants);
	}

	[Fact]
	public void LevelBlocksAdsWhileOnlyALonePauseMenuUnblocksThemAndLoadingHidesTheBanner()
	{
		Play.Fresh("Game");
		// Before the first frame of the level, ads are not yet blocked; one frame in, they are.
		Assert.False(PluginManager.AdsBlocked);
		Play.Frames(1);
		Assert.True(PluginManager.AdsBlocked);
		// A pause menu on its own unblocks ads and shows the pause ad; with Shop open beneath it,
		// ads stay blocked and no second ad appears.
		Scenes.Open("PauseMenu");
		Assert.False(PluginManager.AdsBlocked);
		Assert.Equal(new[] { "ON_PAUSE" }, PluginManager.ShownAds);
		Scenes.Close("PauseMenu");
		Assert.True(PluginManager.AdsBlocked);
		Scenes.Open("Shop");
		Scenes.Open("PauseMenu");
		Assert.True(PluginManager.AdsBlocked);
		Assert.Single(PluginManager.ShownAds);
		// The banner is forced on so that the following assertion shows that opening Loading is
		// what hides it.
		PluginManager.BannerShown = true;
		Scenes.Open("Loading");
		Assert.False(PluginManager.BannerShown);
	}

	[Fact]
	public void FinishUnblocksAdsShowsEndBannerAndAnAdAtEveryIntervalOfFailures()
	{
		Play.Fresh("Game");
		Play.Frames(1);
		// The expected ShownAds count after each round. The failures at indexes 0, 1 and 3 make
		// three, and the first ad comes at index 3. Index 6 is the sixth failure and brings the
		// second ad. After the interval is set to 2, index 7 (seventh failure) shows none and
		// index 8 (eighth) shows the third. The success at index 2 neither counts as a failure nor
		// restarts the count.
		int[] ads = { 0, 0, 0, 1, 1, 1, 2, 2, 3 };
		for (int i = 0; i < ads.Length; i++)
		{
			if (i == 7)
			{
				PluginManager.RemoteParameters["END_GAME_AD_INTERVAL"] = "2";
			}
			Replay(i == 2 ? GameResult.Successful : GameResult.Failed);
			Assert.True(PluginManager.BannerShown);
			Assert.Equal("END_SCREEN", PluginManager.BannerVariant);
			Assert.Equal(ads[i], PluginManager.ShownAds.Count);
		}
		// Every ad shown at the end of a round is the DEFAULT variant.
		Assert.All(PluginManager.ShownAds, ad => Assert.Equal("DEFAULT", ad));
	}

	[Fact]
	public void WithPromotedAppsMissingEveryIntervalthFinishOfAModeShowsTheCustomElement()
	{
		Play.Fresh("Game");
		Play.Frames(1);
		PluginManager.RemoteParameters["CUSTOM_BANNER_INTERVAL"] = "2";
		// A promoted app that is listed as not installed is what allows the custom element to
		// appear at all.
		InstalledAppsBase.Instance.NotInstalledIDs = new[] { "other.game" };
		// Finishes are counted per mode. Kids finishes at indexes 0, 2, 3 and 4 are its 1st to
		// 4th, so with interval 2 the 2nd (index 2) and the 4th (index 4) show the custom element.
		// The lone Fun finish does not add to the Kids count.
		GameMode[] modes = { GameMode.Kids, GameMode.Fun, GameMode.Kids, GameMode.Kids, GameMode.Kids };
		bool[] custom = { false, false, true, false, true };
		for (int i = 0; i < modes.Length; i++)
		{
			GameSettings.Instance.levelSettings.GameMode = modes[i];
			Replay(GameResult.Successful);
			Assert.Equal(custom[i], Scenes.Named["CustomBanner"].activeSelf);
			// The normal banner shows exactly when the custom element does not.
			Assert.Equal(!custom[i], PluginManager.BannerShown);
			// The element is hidden before the next round so that each round's assertion starts
			// from hidden.
			ShowInMode.Instance.HideElement();
		}
	}

	[Fact]
	public void ReturnFromBackgroundEndsTouchesShowsBannerAndRatePromptOrBackgroundAd()
	{
		Play.Fresh("Game");
		Play.Frames(1);
		Game.StartGame();
		int rated = PluginManager.RateThisAppShown;
		PluginManager.RemoteParameters["ENABLE_DEFAULT_BACKGROUND_BEHAVIOUR"] = "true";
		// The remote interval and the stored date read alike in a culture with a decimal comma.
		PluginManager.RemoteParameters["RATE_THIS_APP_FROM_BACKGROUND_INTERVAL"] = "0.5";
		PlayerPrefs.SetString("LastRateMeDate", DateTime.Now.AddHours(-13).ToString(CultureInfo.InvariantCulture));
		CultureInfo culture = CultureInfo.CurrentCulture;
		// The German culture makes a culture-dependent parse of "0.5" or of the invariant date
		// string give a different value than the invariant culture would.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			PluginManager.ReturnFromBackground();
		}
		finally
		{
			// Restored in finally so that a throwing call cannot leave later tests running under
			// the German culture.
			CultureInfo.CurrentCulture = culture;
		}
		// Thirteen hours since the last prompt, against an interval of 0.5, bring up one rate
		// prompt and no ad. A second return straight after shows the FROM_BACKGROUND ad instead of
		// a second prompt. Ads stay blocked afterwards because play is still running.
		Assert.Equal(rated + 1, PluginManager.RateThisAppShown);
		Assert.Empty(PluginManager.ShownAds);
		PluginManager.ReturnFromBackground();
		Assert.Equal(rated + 1, PluginManager.RateThisAppShown);
		Assert.Equal(new[] { "FROM_BACKGROUND" }, PluginManager.ShownAds);
		Assert.True(PluginManager.AdsBlocked);
		// With the remote flags cleared and a rate date two days old, a return during the end
		// screen shows neither a prompt nor another ad. It still ends the drag and brings back the
		// END_SCREEN banner.
		PluginManager.RemoteParameters.Clear();
		PlayerPrefs.SetString("LastRateMeDate", DateTime.Now.AddDays(-2).ToString(CultureInfo.InvariantCulture));
		Game.FinishGame(GameResult.Successful, 3);
		// The banner is forced off so that its return proves ReturnFromBackground shows it again.
		PluginManager.BannerShown = false;
		// A drag is started through OnMouseDown so that the end of touches can be observed.
		Scenes.Named["DragObserver"].SendMessage("OnMouseDown");
		Assert.True(DragObserver.Instance.IsDragging);
		PluginManager.ReturnFromBackground();
		Assert.False(DragObserver.Instance.IsDragging);
		Assert.True(PluginManager.BannerShown);
		Assert.Equal("END_SCREEN", PluginManager.BannerVariant);
		Assert.Equal(rated + 1, PluginManager.RateThisAppShown);
		Assert.Single(PluginManager.ShownAds);
		// The end screen is out of play: ads stay unblocked and the banner stays.
		PluginManager.RemoteParameters["ENABLE_DEFAULT_BACKGROUND_BEHAVIOUR"] = "true";
		PluginManager.ReturnFromBackground();
		Assert.False(PluginManager.AdsBlocked);
		Assert.True(PluginManager.BannerShown);
	}

	[Fact]
	public void AdLockingPurchaseBlocksAdsForGoodAndTheNextStartShowsNoAdOrBanner()
	{
		Play.Fresh("menu");
		// The billing stub answers paid, so the purchase completes, blocks ads for good and hides
		// the banner.
		Billing.AnswersPaid = true;
		StoreManager.Instance.BuyItem(IAPItemID.iap_unlimited_chances);
		Assert.True(PluginManager.AdsBlockedForGood);
		Assert.False(PluginManager.BannerShown);
		// The in-memory flag and the ad record are wiped and AdManager is re-initialised. The
		// asserts after the menu load therefore show that the blocking comes back from what the
		// purchase stored, not from the flag left in memory.
		PluginManager.AdsBlockedForGood = false;
		PluginManager.ShownAds.Clear();
		AdManager.Init();
		UnitySceneManager.LoadScene("menu");
		Assert.True(PluginManager.AdsBlockedForGood);
		Assert.Empty(PluginManager.ShownAds);
		Assert.False(PluginManager.BannerShown);
	}

	[Fact]
	public void TournamentLevelGetsNoAdWiringOrBanner()
	{
		// Starting with no scene lets the tournament gameplay type be set before the Game scene
		// loads. The level then leaves ads unblocked after a frame and shows no banner when it
		// finishes.
		Play.Fresh(null);
		GameSettings.Instance.levelSettings.GameplayType = GameplayType.AsyncMultiplayerTournament;
		UnitySceneManager.LoadScene("Game");
		Play.Frames(1);
		Assert.False(PluginManager.AdsBlocked);
		Game.StartGame();
		Game.FinishGame(GameResult.Successful, 3);
		Assert.False(PluginManager.BannerShown);
	}

	[Fact]
	public void MoreGamesNeedInternetAndPluginTouchAndVideoEventsReachTheGame()
	{
		Play.Fresh("menu");
		int shown = PluginManager.MoreGamesShown;
		int opened = 0;
		bool blockedInAd = false;
		string videos = "";
		// The handlers count or record what AdManager raises; they are all removed at the end so
		// that later tests do not feed them.
		Action open = () => opened++;
		Action ended = () => blockedInAd = DragObserver.BlockTouches;
		Action success = () => videos += "s";
		Action cancel = () => videos += "c";
		Action failure = () => videos += "f";
		AdManager.MoreGamesOpen += open;
		AdManager.FullscreenAdEnded += ended;
		AdManager.VideoAdWatchingSuccess += success;
		AdManager.VideoAdWatchingCancel += cancel;
		AdManager.VideoAdWatchingFailure += failure;
		AdManager.ShowMoreGames();
		Assert.Equal(shown + 1, PluginManager.MoreGamesShown);
		Assert.Equal(1, opened);
		// Without internet, ShowMoreGames shows the Feature Unavailable popup and neither opens
		// more games nor raises MoreGamesOpen.
		Application.internetReachability = NetworkReachability.NotReachable;
		AdManager.ShowMoreGames();
		Assert.Equal("Feature Unavailable", PluginManager.LastPopupTitle);
		Assert.Equal(shown + 1, PluginManager.MoreGamesShown);
		Assert.Equal(1, opened);
		// FullscreenAdEnded sees touches still blocked, and they are unblocked once the ad
		// returns.
		AdManager.ShowFullScreen("DEFAULT");
		Assert.True(blockedInAd);
		Assert.False(DragObserver.BlockTouches);
		// Enum.GetValues yields values in numeric order, so "scf" holds while Watched, Cancelled
		// and Failed come in that order and each raises its own event.
		foreach (PluginManager.VideoResult result in Enum.GetValues(typeof(PluginManager.VideoResult)))
		{
			PluginManager.VideoOutcome = result;
			AdManager.ShowVideoAd("COINS");
		}
		Assert.Equal("scf", videos);
		AdManager.MoreGamesOpen -= open;
		AdManager.FullscreenAdEnded -= ended;
		AdManager.VideoAdWatchingSuccess -= success;
		AdManager.VideoAdWatchingCancel -= cancel;
		AdManager.VideoAdWatchingFailure -= failure;
	}

	[Fact]
	public void RemoteParamReadersParseAsDocumented()
	{
		Play.Fresh(null);
		Dictionary<string, string> remote = PluginManager.RemoteParameters;
		// "A" has blank-padded items trimmed and the non-number dropped, giving {1, 3}. "B" gives
		// an empty array, while the missing key "M" gives null. "TRUE" reads as true, "1" reads as
		// false, and a missing bool falls back to its default. "12a" fails to parse and gives the
		// default 7, while "12" gives 12.
		remote["A"] = " 1;x; 3 ";
		remote["B"] = "x;";
		remote["T"] = "TRUE";
		remote["O"] = "1";
		remote["I"] = "12a";
		remote["J"] = "12";
		Assert.Equal(new[] { 1, 3 }, PluginManagerUtil.GetRemoteParamIntArray("A"));
		Assert.Empty(PluginManagerUtil.GetRemoteParamIntArray("B"));
		Assert.Null(PluginManagerUtil.GetRemoteParamIntArray("M"));
		Assert.True(PluginManagerUtil.GetRemoteParamBool("T", false));
		Assert.False(PluginManagerUtil.GetRemoteParamBool("O", true));
		Assert.True(PluginManagerUtil.GetRemoteParamBool("M", true));
		Assert.Equal(7, PluginManagerUtil.GetRemoteParameterInt("I", 7));
		Assert.Equal(12, PluginManagerUtil.GetRemoteParameterInt("J", 7));
	}
}
