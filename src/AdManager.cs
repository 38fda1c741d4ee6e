/*
 * Decides when the game shows, caches, blocks and hides ads: static wrappers forward to
 * PluginManager, and a private singleton reacts to plugin, scene, menu, store and game events.
 * InitStatic hooks the plugin's video and touch events and re-raises video results through
 * AdManager's own static events. Init does everything else, but only when ShowAdsCheck passes,
 * meaning no ad-locking purchase is owned and the level is not an async multiplayer tournament.
 * During play ads stay blocked after a level loads or the pause menu closes, and are unblocked
 * around pause, game end and return from background. Every full-screen variant is cached at Init
 * and re-cached right after each cached show.
 */
using IAP;
using ParkingGame.Gameplay;
using Settings;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class AdManager
{
	/// <summary>
	/// Passed to the plugin as strings through ToString(); CacheAllFullScreenAds iterates every
	/// member, so a new member is also cached at Init.
	/// </summary>
	public enum FullScreenVariant
	{
		DEFAULT = 0,
		BACK_TO_MAINMENU = 1,
		GAME_START = 2,
		ON_PAUSE = 3,
		FROM_BACKGROUND = 4,
		CROSS_PROMO = 5
	}

	/// <summary>
	/// Created eagerly so the static entry points always have an object that owns the instance
	/// event handlers.
	/// </summary>
	private static readonly AdManager instance = new AdManager();

	public static event Action VideoAdWatchingSuccess;

	/// <summary>
	/// Each On* helper checks for subscribers first, so raising an event that has none is a no-op.
	/// </summary>
	private static void OnVideAdWatchingSuccess()
	{
		if (AdManager.VideoAdWatchingSuccess != null)
		{
			AdManager.VideoAdWatchingSuccess();
		}
	}

	public static event Action VideoAdWatchingCancel;

	private static void OnVideoAdWatchingCancel()
	{
		if (AdManager.VideoAdWatchingCancel != null)
		{
			AdManager.VideoAdWatchingCancel();
		}
	}

	public static event Action VideoAdWatchingFailure;

	private static void OnVideAdWatchingFailure()
	{
		if (AdManager.VideoAdWatchingFailure != null)
		{
			AdManager.VideoAdWatchingFailure();
		}
	}

	public static event Action FullscreenAdFailure;

	private static void OnFullscreenAdFailure()
	{
		if (AdManager.FullscreenAdFailure != null)
		{
			AdManager.FullscreenAdFailure();
		}
	}

	public static event Action FullscreenAdEnded;

	private static void OnFullscreenAdEnded()
	{
		if (AdManager.FullscreenAdEnded != null)
		{
			AdManager.FullscreenAdEnded();
		}
	}

	public static event Action MoreGamesOpen;

	private static void OnMoreGamesOpen()
	{
		if (AdManager.MoreGamesOpen != null)
		{
			AdManager.MoreGamesOpen();
		}
	}

	public static void InitStatic()
	{
		instance.initStatic();
	}

	/// <summary>
	/// These hooks are not gated by ShowAdsCheck, so video results and touch blocking still work
	/// for players who bought ad removal. Each call adds another subscription, so call it once.
	/// </summary>
	private void initStatic()
	{
		PluginManager.VideoWatchedWithSuccessEvent += HandleVideoWatchedWithSuccessEvent;
		PluginManager.FailWhileWathchingVideoEvent += HandleFailWhileWathchingVideoEvent;
		PluginManager.VideoWatchingCancelledEvent += HandleVideoWatchingCaneceledEvent;
		PluginManager.EnableAllTouchesEvent += HandleEnableAllTouches;
		PluginManager.DisableAllTouchesEvent += HandleDisableAllTouches;
	}

	public static void Init()
	{
		instance.init();
	}

	/// <summary>
	/// Seeds LastRateMeDate on first run because CanShowRateThisApp returns false while the value
	/// is empty; the rate interval then counts from this moment.
	/// </summary>
	private void init()
	{
		string value = PluginAgents.RemotePrefsAgent.GetString(PrefNames.LastRateMeDate.ToString());
		if (string.IsNullOrEmpty(value))
		{
			PluginAgents.RemotePrefsAgent.SetString(PrefNames.LastRateMeDate.ToString(), DateTime.Now.ToString(CultureInfo.InvariantCulture));
		}
		TryBlockAdsAfterInappPurchase();
		// When ads are off at startup, none of the hooks below are made.
		if (ShowAdsCheck())
		{
			PluginManager.BackFromBackgroundEvent += HandleBackFromBackground;
			PluginManager.AdFailEvent += HandleAdFailEvent;
			PluginManager.EndOfAdEvent += HandleEndOfAdEvent;
			// The current scene is handled right away, and the subscription on the next line
			// covers later loads.
			HandleLoadSceneFinished(UnitySceneManager.CurrentSceneName);
			UnitySceneManager.LoadSceneFinished += HandleLoadSceneFinished;
			UnblockAllAds();
			IAP.StoreManager.Instance.InAppPurchuaseSuccess += HandleStoreManagerInstanceInAppPurchuaseSuccess;
			MenuManager.Instance.MenuOpened += HandleMenuManagerInstanceMenuOpened;
			MenuManager.Instance.MenuOpen += HandleMenuManagerInstanceMenuOpen;
			MenuManager.Instance.MenuClose += HandleMenuManagerInstanceMenuClose;
			MenuManager.Instance.MenuClosed += HandleMenuClosed;
			// GameManager may not exist yet, so the hooks are tried now and again on each
			// InstanceInit, attaching to whichever instance appears.
			InitGameManager();
			GameManager.InstanceInit += InitGameManager;
			CacheAllFullScreenAds();
		}
	}

	/// <summary>
	/// If a level is already loaded when the hooks attach, ads are blocked immediately, as
	/// HandleLevelLoaded would have done.
	/// </summary>
	private void InitGameManager()
	{
		if (ShowAdsCheck() && GameManager.Instance != null)
		{
			GameManager.Instance.LevelLoaded += HandleLevelLoaded;
			GameManager.Instance.GameFinished += HandleGameFinished;
			if (GameManager.Instance.IsLevelLoaded)
			{
				BlockAllAds();
			}
		}
	}

	private void HandleEnableAllTouches()
	{
		DragObserver.BlockTouches = false;
	}

	private void HandleDisableAllTouches()
	{
		DragObserver.BlockTouches = true;
	}

	private IEnumerator WaitForEndOfFrameAndEnable()
	{
		for (int i = 0; i < 2; i++)
		{
			yield return new WaitForEndOfFrame();
		}
	}

	/// <summary>
	/// Arriving in the menu from the game shows BACK_TO_MAINMENU; arriving from any other scene,
	/// first launch included, shows GAME_START. The first two checks read the scene manager's
	/// current scene, while the last one reads the passed name.
	/// </summary>
	private void HandleLoadSceneFinished(string sceneName)
	{
		if (UnitySceneManager.CurrentSceneEquals(UnitySceneManager.MenuSceneName) && UnitySceneManager.PreviousSceneEquals(UnitySceneManager.GameSceneName))
		{
			ShowCachedFullScreenAdWithVariant(AdManager.FullScreenVariant.BACK_TO_MAINMENU.ToString());
			ShowBublesAd();
		}
		if (UnitySceneManager.CurrentSceneEquals(UnitySceneManager.MenuSceneName) && !UnitySceneManager.PreviousSceneEquals(UnitySceneManager.GameSceneName))
		{
			ShowCachedFullScreenAdWithVariant(AdManager.FullScreenVariant.GAME_START.ToString());
			ShowBublesAd();
		}
		if (sceneName == UnitySceneManager.MenuSceneName)
		{
			ShowAidemPrompt();
			ShowProperBannerIfPossible();
		}
	}

	/// <summary>
	/// Closing a banner-blocking menu (listed in AdManagerData) brings the banner back, unless the
	/// ShowInMode element is currently showing.
	/// </summary>
	private void HandleMenuClosed(MenuWindow menu)
	{
		if (IsBannerBlockingMenu(menu.name) && (ShowInMode.Instance == null || !ShowInMode.Instance.isShowing))
		{
			ShowProperBannerIfPossible();
		}
	}

	/// <summary>
	/// PauseMenu closing with no other windows in cycle means play resumes, so ads return to
	/// blocked; this pairs with the unblock in the open handler.
	/// </summary>
	private void HandleMenuManagerInstanceMenuClose(MenuWindow menu)
	{
		if (menu.name == "PauseMenu" && MenuManager.Instance.WindowsInCycle == 0)
		{
			BlockAllAds();
		}
	}

	private void HandleMenuManagerInstanceMenuOpen(MenuWindow menu)
	{
		// Ads are unblocked only so the ON_PAUSE ad can appear; closing pause blocks them again.
		if (menu.name == "PauseMenu" && MenuManager.Instance.WindowsInCycle == 0)
		{
			UnblockAllAds();
			ShowCachedFullScreenAdWithVariant(AdManager.FullScreenVariant.ON_PAUSE.ToString());
		}
		if (IsBannerBlockingMenu(menu.name))
		{
			HideBanner();
		}
	}

	private void HandleMenuManagerInstanceMenuOpened(MenuWindow menu)
	{
		// The Loading window hides the banner once it has fully opened.
		if (menu.name == "Loading")
		{
			HideBanner();
		}
	}

	private void HandleVideoWatchingCaneceledEvent()
	{
		OnVideoAdWatchingCancel();
	}

	private void HandleFailWhileWathchingVideoEvent()
	{
		OnVideAdWatchingFailure();
	}

	private void HandleVideoWatchedWithSuccessEvent(int value)
	{
		OnVideAdWatchingSuccess();
	}

	private void HandleEndOfAdEvent()
	{
		OnFullscreenAdEnded();
	}

	private void HandleAdFailEvent()
	{
		OnFullscreenAdFailure();
	}

	private void HandleBackFromBackground()
	{
		// Touches in progress when the app went to background are ended so a drag does not carry
		// over.
		if (DragObserver.Instance != null)
		{
			DragObserver.Instance.EndAllTouches();
		}
		ShowProperBannerIfPossible();
		// The rest runs only when the remote flag is true; the default is false.
		if (PluginManagerUtil.GetRemoteParamBool(RemoteParamName.ENABLE_DEFAULT_BACKGROUND_BEHAVIOUR, false))
		{
			// During a started game, ads are unblocked only for this call and blocked again below,
			// so play stays ad-free.
			if (UnitySceneManager.CurrentSceneEquals(UnitySceneManager.GameSceneName) && GameManager.Instance != null && GameManager.Instance.IsGameStarted)
			{
				UnblockAllAds();
			}
			// The rate prompt takes precedence, and the FROM_BACKGROUND ad shows only when the
			// prompt is not due.
			if (CanShowRateThisApp())
			{
				PluginManager.ShowRateThisApp();
			}
			else
			{
				ShowCachedFullScreenAdWithVariant(AdManager.FullScreenVariant.FROM_BACKGROUND.ToString());
			}
			if (UnitySceneManager.CurrentSceneEquals(UnitySceneManager.GameSceneName) && GameManager.Instance != null && GameManager.Instance.IsGameStarted)
			{
				BlockAllAds();
			}
		}
	}

	/// <summary>
	/// Returns true at most once per interval, because success stamps LastRateMeDate with the
	/// current time. Example: a stamp 36 hours old gives 1.5 days, which meets the default interval
	/// of 1 day, so the method returns true and resets the stamp.
	/// </summary>
	private bool CanShowRateThisApp()
	{
		Debug.Log(PluginManager.CanShowRateThisApp());
		if (PluginManager.CanShowRateThisApp())
		{
			string value = PluginAgents.RemotePrefsAgent.GetString(PrefNames.LastRateMeDate.ToString());
			if (!string.IsNullOrEmpty(value))
			{
				// Parsed with the invariant culture to match how the stamp is written; a malformed
				// stored value makes Convert.ToDateTime throw here.
				DateTime d = Convert.ToDateTime(value, CultureInfo.InvariantCulture);
				double days = (DateTime.Now - d).TotalHours / 24.0;
				float intervalDays = PluginManagerUtil.GetRemoteParameterFloat(RemoteParamName.RATE_THIS_APP_FROM_BACKGROUND_INTERVAL, 1f);
				if (days >= intervalDays)
				{
					PluginAgents.RemotePrefsAgent.SetString(PrefNames.LastRateMeDate.ToString(), DateTime.Now.ToString(CultureInfo.InvariantCulture));
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// With no GameManager the gameplay type is not consulted, so only the purchase check applies
	/// outside a game.
	/// </summary>
	public static bool ShowAdsCheck()
	{
		return (GameManager.Instance == null || GameSettings.Instance.levelSettings.GameplayType != GameplayType.AsyncMultiplayerTournament) && !IsAdBlockingInappPurchased();
	}

	/// <summary>
	/// Owning any single item in AdManagerData.adLockingIAP turns ads off.
	/// </summary>
	private static bool IsAdBlockingInappPurchased()
	{
		foreach (IAPItemID itemID in AdManagerData.adLockingIAP)
		{
			if (StoreManager.Instance.ItemRealPurchuaseCheck(itemID.ToString(), false))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The banner is hidden after every purchase, even one that does not lock ads;
	/// ShowProperBannerIfPossible can show it again later.
	/// </summary>
	private void HandleStoreManagerInstanceInAppPurchuaseSuccess(string iapName)
	{
		TryBlockAdsAfterInappPurchase();
		PluginManager.HideBanner();
	}

	/// <summary>
	/// Runs at Init and after each purchase, so a newly bought ad-locking item takes effect at
	/// once.
	/// </summary>
	private void TryBlockAdsAfterInappPurchase()
	{
		if (!ShowAdsCheck())
		{
			PluginManager.IsBackgroundAdActive = false;
		}
		if (IsAdBlockingInappPurchased())
		{
			PluginManager.BlockAdsAfterBuyingInapp();
		}
	}

	/// <summary>
	/// Hides the banner as well as blocking plugin ads; UnblockAllAds does not re-show the banner,
	/// so callers use ShowProperBannerIfPossible for that.
	/// </summary>
	public static void BlockAllAds()
	{
		HideBanner();
		PluginManager.BlockAllAds();
	}

	public static void UnblockAllAds()
	{
		PluginManager.UnlockAllAds();
	}

	private static bool HasInternet()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}
    #region Aidem
    public static void ShowAidemPrompt()
    {
        Debug.Log("======SHOW PROMPT");
    }
    #endregion

    /// <summary>
    /// Without network reachability a popup is shown instead, and MoreGamesOpen is not raised.
    /// </summary>
    public static void ShowMoreGames()
	{
		if (HasInternet())
		{
			PluginManager.ShowMoreGames();
			OnMoreGamesOpen();
			return;
		}
		PluginManager.ShowPopup("Feature Unavailable", "Internet access requires for this feature to work", "OK");
	}

	public static bool IsMoreGamesAvailable()
	{
		return PluginManager.IsFunctionalityEnableInReview(PMFunctionality.more_games);
	}

	/// <summary>
	/// These overloads check ShowAdsCheck, while the cached-ad and video calls below go to the
	/// plugin without that check.
	/// </summary>
	public static void ShowFullScreen()
	{
		Debug.Log("=====FULL SCREEN");
		if (ShowAdsCheck())
		{
			PluginManager.ShowAdIfPossible();
		}
	}

	public static void ShowFullScreen(string variant)
	{
		ShowFullScreen(variant, false);
	}

	public static void ShowFullScreen(string variant, bool alwaysShow)
	{
		Debug.Log("=====FULL SCREEN VARIANT " + variant);
		if (ShowAdsCheck())
		{
			PluginManager.ShowAdWithVariant(variant, alwaysShow);
		}
	}

	/// <summary>
	/// Caching the same variant right after the show keeps it ready for its next trigger.
	/// </summary>
	public static void ShowCachedFullScreenAdWithVariant(string variant)
	{
		Debug.Log("=====SHOW CACHED FULL SCREEN VARIANT " + variant);
		PluginManager.ShowCachedAdWithVariant(variant);
		CacheFullScreenAd(variant);
	}

	public static void CacheFullScreenAd(string variant)
	{
		PluginManager.CacheAdWithVariant(variant);
	}

	public static void CacheAllFullScreenAds()
	{
		foreach (object value in Enum.GetValues(typeof(FullScreenVariant)))
		{
			CacheFullScreenAd(value.ToString());
		}
	}

	public static void ShowVideoAd(string variant)
	{
		Debug.Log("=====FULL SCREEN VIDEO " + variant);
		PluginManager.ShowVideoForCoin(variant, true);
	}

	public static void ShowBublesAd()
	{
		Debug.Log("=====FULL BUBBLES AD ");
		if (ShowAdsCheck())
		{
		}
	}

	public static void ShowBanner()
	{
		Debug.Log("=====SHOW BANNER ");
		if (ShowAdsCheck())
		{
			PluginManager.ShowBanner(BannerPosition.bottom_center);
		}
	}

	public static void ShowBannerWithVariant(string variant)
	{
		Debug.Log("=====SHOW BANNER " + variant);
		if (ShowAdsCheck())
		{
			PluginManager.ShowBannerWithVariant(variant, BannerPosition.bottom_center);
		}
	}

	public static void HideBanner()
	{
		Debug.Log("=====HIDE BANNER ");
		PluginManager.HideBanner();
	}

	/// <summary>
	/// Only single-player shows banners: a plain banner in the menu and the END_SCREEN variant on
	/// the end-game screen, each only when the current menu is not banner-blocking. The multiplayer
	/// types do nothing.
	/// </summary>
	public static void ShowProperBannerIfPossible()
	{
		switch (GameSettings.Instance.levelSettings.GameplayType)
		{
		case GameplayType.SinglePlayer:
			if (UnitySceneManager.CurrentSceneEquals(UnitySceneManager.MenuSceneName) && NoBannerBlockingMenuOpen())
			{
				ShowBanner();
			}
			if (UnitySceneManager.CurrentSceneEquals(UnitySceneManager.GameSceneName) && GameManager.Instance != null && GameManager.Instance.GameState == GameState.EndGameScreen && NoBannerBlockingMenuOpen())
			{
				ShowBannerWithVariant("END_SCREEN");
			}
			break;
		case GameplayType.AysncMultiplayerCup:
		case GameplayType.AsyncMultiplayerTournament:
		case GameplayType.MultiplayerRoom:
			break;
		}
	}

	/// <summary>
	/// True when no menu is current or the current one is not in the blocking list.
	/// </summary>
	private static bool NoBannerBlockingMenuOpen()
	{
		return MenuManager.Instance.CurrentMenu == null || !IsBannerBlockingMenu(MenuManager.Instance.CurrentMenu.name);
	}

	private static bool IsBannerBlockingMenu(string menuName)
	{
		for (int i = 0; i < AdManagerData.bannerBlockingMenus.Length; i++)
		{
			if (AdManagerData.bannerBlockingMenus[i] == menuName)
			{
				return true;
			}
		}
		return false;
	}

	private void HandleLevelLoaded()
	{
		BlockAllAds();
	}

	/// <summary>
	/// Failed single-player games are counted in a persistent pref. When the count reaches
	/// END_GAME_AD_INTERVAL (3 if the remote value is missing or not an integer), a DEFAULT ad
	/// shows and the count resets. Example with interval 3: failures 1 and 2 only increment the
	/// count, and failure 3 shows the ad and writes 0.
	/// </summary>
	private void HandleGameFinished()
	{
		UnblockAllAds();
		if (GameManager.Instance.GameResult == GameResult.Failed && GameSettings.Instance.levelSettings.GameplayType == GameplayType.SinglePlayer)
		{
			int crashCount = PluginAgents.RemotePrefsAgent.GetInt(PrefNamesInt.CrashCountSinceAd.ToString());
			crashCount++;
			PluginAgents.RemotePrefsAgent.SetInt(PrefNamesInt.CrashCountSinceAd.ToString(), crashCount);
			string remoteParameter = PluginManagerUtil.GetRemoteParameter(RemoteParamName.END_GAME_AD_INTERVAL);
			int adInterval;
			if (!int.TryParse(remoteParameter, out adInterval))
			{
				adInterval = 3;
			}
			if (crashCount >= adInterval)
			{
                ShowCachedFullScreenAdWithVariant(AdManager.FullScreenVariant.DEFAULT.ToString());
                PluginAgents.RemotePrefsAgent.SetInt(PrefNamesInt.CrashCountSinceAd.ToString(), 0);
			}
		}
		// When a ShowInMode element exists, the banner choice goes through the custom-banner play
		// counter.
		if (ShowInMode.Instance == null)
		{
			ShowProperBannerIfPossible();
		}
		else
		{
			ShowCustomOrNormalBanner();
		}
	}

	/// <summary>
	/// Counts plays per game mode under a key built from the mode. Once the count reaches
	/// CUSTOM_BANNER_INTERVAL, the ShowInMode element shows instead of the normal banner and the
	/// count resets. Example with interval 4: plays 1 to 3 show the normal banner and play 4 shows
	/// the element. With no not-installed IDs the counter is untouched; with a missing or
	/// non-integer interval it still increments but never resets.
	/// </summary>
	private void ShowCustomOrNormalBanner()
	{
		if (ShowAdsCheck())
		{
			if (InstalledAppsBase.Instance.NotInstalledIDs != null && InstalledAppsBase.Instance.NotInstalledIDs.Length > 0)
			{
				string playsKey = "PLAYS_INTERVAL_PER_MODE_" + GameSettings.Instance.levelSettings.GameMode;
				int playCount = PluginAgents.RemotePrefsAgent.GetInt(playsKey);
				playCount++;
				PluginAgents.RemotePrefsAgent.SetInt(playsKey, playCount);
				string remoteParameter = PluginManagerUtil.GetRemoteParameter("CUSTOM_BANNER_INTERVAL");
				int bannerInterval;
				if (!string.IsNullOrEmpty(remoteParameter) && int.TryParse(remoteParameter, out bannerInterval))
				{
					if (bannerInterval <= playCount)
					{
						PluginAgents.RemotePrefsAgent.SetInt(playsKey, 0);
						ShowInMode.Instance.ShowElement();
						return;
					}
					Debug.Log(bannerInterval + ":" + playCount);
				}
			}
			ShowProperBannerIfPossible();
		}
	}
}
