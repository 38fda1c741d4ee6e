// A plain stand-in for the ad, analytics and remote-config SDK's PluginManager: it logs each call, keeps what it was asked and answers from public fields.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class PluginManager
{
	public enum VideoResult
	{
		Watched,
		Cancelled,
		Failed
	}

	public static Dictionary<string, string> RemoteParameters = new Dictionary<string, string>();

	public static List<string> LoggedEvents = new List<string>();

	public static List<Dictionary<string, string>> LoggedEventParameters = new List<Dictionary<string, string>>();

	public static bool AdsBlocked;

	public static bool AdsBlockedForGood;

	public static HashSet<string> CachedVariants = new HashSet<string>();

	public static List<string> ShownAds = new List<string>();

	public static bool BannerShown;

	public static string BannerVariant;

	public static VideoResult VideoOutcome = VideoResult.Watched;

	public static bool IsBackgroundAdActive;

	public static bool RateThisAppAvailable = true;

	public static int RateThisAppShown;

	public static int MoreGamesShown;

	public static int SharePanelShown;

	public static string LastPopupTitle;

	public static bool FunctionalityEnabledInReview = true;

	public static event Action<int> VideoWatchedWithSuccessEvent;

	private static void OnVideoWatchedWithSuccess(int value)
	{
		if (VideoWatchedWithSuccessEvent != null)
		{
			VideoWatchedWithSuccessEvent(value);
		}
	}

	public static event Action FailWhileWathchingVideoEvent;

	private static void OnFailWhileWathchingVideo()
	{
		if (FailWhileWathchingVideoEvent != null)
		{
			FailWhileWathchingVideoEvent();
		}
	}

	public static event Action VideoWatchingCancelledEvent;

	private static void OnVideoWatchingCancelled()
	{
		if (VideoWatchingCancelledEvent != null)
		{
			VideoWatchingCancelledEvent();
		}
	}

	public static event Action EnableAllTouchesEvent;

	private static void OnEnableAllTouches()
	{
		if (EnableAllTouchesEvent != null)
		{
			EnableAllTouchesEvent();
		}
	}

	public static event Action DisableAllTouchesEvent;

	private static void OnDisableAllTouches()
	{
		if (DisableAllTouchesEvent != null)
		{
			DisableAllTouchesEvent();
		}
	}

	public static event Action BackFromBackgroundEvent;

	private static void OnBackFromBackground()
	{
		if (BackFromBackgroundEvent != null)
		{
			BackFromBackgroundEvent();
		}
	}

	public static event Action AdFailEvent;

	private static void OnAdFail()
	{
		if (AdFailEvent != null)
		{
			AdFailEvent();
		}
	}

	public static event Action EndOfAdEvent;

	private static void OnEndOfAd()
	{
		if (EndOfAdEvent != null)
		{
			EndOfAdEvent();
		}
	}

	public static string GetRemoteParameter(string name)
	{
		Debug.Log("PluginManager.GetRemoteParameter " + name);
		string value;
		if (RemoteParameters.TryGetValue(name, out value))
		{
			return value;
		}
		return "";
	}

	public static void LogEvent(string name)
	{
		LogEvent(name, null);
	}

	public static void LogEvent(string name, Dictionary<string, string> parameters)
	{
		string text = "PluginManager.LogEvent " + name;
		if (parameters != null)
		{
			foreach (KeyValuePair<string, string> pair in parameters)
			{
				text += " " + pair.Key + "=" + pair.Value;
			}
		}
		Debug.Log(text);
		LoggedEvents.Add(name);
		LoggedEventParameters.Add(parameters);
	}

	public static void BlockAllAds()
	{
		Debug.Log("PluginManager.BlockAllAds");
		AdsBlocked = true;
	}

	public static void UnlockAllAds()
	{
		Debug.Log("PluginManager.UnlockAllAds");
		AdsBlocked = false;
	}

	public static void BlockAdsAfterBuyingInapp()
	{
		Debug.Log("PluginManager.BlockAdsAfterBuyingInapp");
		AdsBlockedForGood = true;
	}

	public static void CacheAdWithVariant(string variant)
	{
		Debug.Log("PluginManager.CacheAdWithVariant " + variant);
		CachedVariants.Add(variant);
	}

	public static void ShowCachedAdWithVariant(string variant)
	{
		Debug.Log("PluginManager.ShowCachedAdWithVariant " + variant);
		if (CachedVariants.Remove(variant))
		{
			Show(variant);
		}
		else
		{
			OnAdFail();
		}
	}

	public static void ShowAdWithVariant(string variant, bool alwaysShow)
	{
		Debug.Log("PluginManager.ShowAdWithVariant " + variant + " " + alwaysShow);
		Show(variant);
	}

	public static void ShowAdIfPossible()
	{
		Debug.Log("PluginManager.ShowAdIfPossible");
		Show("");
	}

	private static void Show(string variant)
	{
		if (AdsBlocked || AdsBlockedForGood)
		{
			Debug.Log("PluginManager: ads blocked, not shown " + variant);
			return;
		}
		Debug.Log("PluginManager: ad shown " + variant);
		ShownAds.Add(variant);
		OnDisableAllTouches();
		OnEndOfAd();
		OnEnableAllTouches();
	}

	public static void ShowBanner(BannerPosition position)
	{
		Debug.Log("PluginManager.ShowBanner " + position);
		BannerShown = true;
		BannerVariant = null;
	}

	public static void ShowBannerWithVariant(string variant, BannerPosition position)
	{
		Debug.Log("PluginManager.ShowBannerWithVariant " + variant + " " + position);
		BannerShown = true;
		BannerVariant = variant;
	}

	public static void HideBanner()
	{
		Debug.Log("PluginManager.HideBanner");
		BannerShown = false;
	}

	public static void ShowVideoForCoin(string variant, bool b)
	{
		Debug.Log("PluginManager.ShowVideoForCoin " + variant + " " + VideoOutcome);
		switch (VideoOutcome)
		{
		case VideoResult.Watched:
			OnVideoWatchedWithSuccess(1);
			break;
		case VideoResult.Cancelled:
			OnVideoWatchingCancelled();
			break;
		case VideoResult.Failed:
			OnFailWhileWathchingVideo();
			break;
		}
	}

	public static void ShowRateThisApp()
	{
		Debug.Log("PluginManager.ShowRateThisApp");
		RateThisAppShown++;
	}

	public static bool CanShowRateThisApp()
	{
		Debug.Log("PluginManager.CanShowRateThisApp " + RateThisAppAvailable);
		return RateThisAppAvailable;
	}

	public static void ShowMoreGames()
	{
		Debug.Log("PluginManager.ShowMoreGames");
		MoreGamesShown++;
	}

	public static void ShowPopup(string title, string message, string button)
	{
		Debug.Log("PluginManager.ShowPopup " + title + ": " + message + " [" + button + "]");
		LastPopupTitle = title;
	}

	public static bool IsFunctionalityEnableInReview(PMFunctionality functionality)
	{
		Debug.Log("PluginManager.IsFunctionalityEnableInReview " + functionality + " " + FunctionalityEnabledInReview);
		return FunctionalityEnabledInReview;
	}

	public static void ReturnFromBackground()
	{
		Debug.Log("PluginManager.ReturnFromBackground");
		OnBackFromBackground();
	}

	public static void ShowSharePanel()
	{
		Debug.Log("PluginManager.ShowSharePanel");
		SharePanelShown++;
	}
}
