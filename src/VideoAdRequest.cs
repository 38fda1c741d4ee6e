/*
 * Shows a rewarded video through AdManager and reports each request's progress as static events:
 * first started, then one of completed, canceled or failed. Request raises the started event,
 * registers a PendingRequest on AdManager's three outcome events, then asks AdManager to show the
 * ad named by the variant's text, such as "CRASH". Only a success runs the caller's watched
 * callback, and it does so after the completed event. If a second request is made before an
 * earlier one is answered, both are still subscribed, so each hears the same first outcome.
 */
using System;
using UnityEngine;

public static class VideoAdRequest
{
	public enum VideoAdVariant
	{
		CRASH,
		CURRENCY_REWARD_DOUBLE
	}

	public static event Action<VideoAdVariant> VideoAdCycleStarted;

	private static void OnVideoAdCycleStarted(VideoAdVariant variant)
	{
		if (VideoAdCycleStarted != null)
		{
			VideoAdCycleStarted(variant);
		}
	}

	public static event Action<VideoAdVariant> VideoAdCycleCompleted;

	private static void OnVideoAdCycleCompleted(VideoAdVariant variant)
	{
		if (VideoAdCycleCompleted != null)
		{
			VideoAdCycleCompleted(variant);
		}
	}

	public static event Action<VideoAdVariant> VideoAdCycleCanceled;

	private static void OnVideoAdCycleCanceled(VideoAdVariant variant)
	{
		if (VideoAdCycleCanceled != null)
		{
			VideoAdCycleCanceled(variant);
		}
	}

	public static event Action<VideoAdVariant> VideoAdCycleFailed;

	private static void OnVideoAdCycleFailed(VideoAdVariant variant)
	{
		if (VideoAdCycleFailed != null)
		{
			VideoAdCycleFailed(variant);
		}
	}

	/// <summary>
	/// The variant is not used here; availability only means the device has some network
	/// connection.
	/// </summary>
	public static bool IsVideoAdAvailable(VideoAdVariant variant)
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}

	public static void Request(VideoAdVariant variant, Action watched)
	{
		OnVideoAdCycleStarted(variant);
		// The object stays reachable only through its AdManager subscriptions. It subscribes
		// before ShowVideoAd, so an answer that arrives during that call is still heard.
		new PendingRequest(variant, watched);
		AdManager.ShowVideoAd(variant.ToString());
	}

	// Listens to AdManager for one request only: the first answer unsubscribes all three handlers.
	private class PendingRequest
	{
		private VideoAdVariant variant;

		private Action watched;

		public PendingRequest(VideoAdVariant variant, Action watched)
		{
			this.variant = variant;
			this.watched = watched;
			AdManager.VideoAdWatchingSuccess += HandleSuccess;
			AdManager.VideoAdWatchingCancel += HandleCancel;
			AdManager.VideoAdWatchingFailure += HandleFailure;
		}

		private void Unsubscribe()
		{
			AdManager.VideoAdWatchingSuccess -= HandleSuccess;
			AdManager.VideoAdWatchingCancel -= HandleCancel;
			AdManager.VideoAdWatchingFailure -= HandleFailure;
		}

		private void HandleSuccess()
		{
			Unsubscribe();
			OnVideoAdCycleCompleted(variant);
			watched();
		}

		private void HandleCancel()
		{
			Unsubscribe();
			OnVideoAdCycleCanceled(variant);
		}

		private void HandleFailure()
		{
			Unsubscribe();
			OnVideoAdCycleFailed(variant);
		}
	}
}
