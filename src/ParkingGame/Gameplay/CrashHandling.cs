/*
 * Decides what a crash leads to. Crash puts the game into CheckingContinue. With a CRASH video
 * available, it listens for the ad cycle's cancel or failure and requests the video; otherwise it
 * ends the game at once. A watched video raises ShouldGameEnd with Continue and resumes Playing. A
 * cancel or failure raises it with EndGame and finishes the game as Failed with zero stars.
 */
using System;
using UnityEngine;

namespace ParkingGame.Gameplay
{
	public class CrashHandling : MonoBehaviour
	{
		public enum CrashHandlingResult
		{
			EndGame,
			Continue
		}

		private static CrashHandling instance;

		public static CrashHandling Instance
		{
			get
			{
				if (instance == null)
				{
					instance = (UnityEngine.Object.FindObjectOfType(typeof(CrashHandling)) as CrashHandling);
				}
				return instance;
			}
		}

		public event Action<CrashHandlingResult> ShouldGameEnd;

		private void OnShouldGameEnd(CrashHandlingResult result)
		{
			if (ShouldGameEnd != null)
			{
				ShouldGameEnd(result);
			}
		}

		public void Crash()
		{
			GameManager.Instance.GameState = GameState.CheckingContinue;
			if (VideoAdRequest.IsVideoAdAvailable(VideoAdRequest.VideoAdVariant.CRASH))
			{
				// Listened to only while this request is waiting for its answer.
				VideoAdRequest.VideoAdCycleCanceled += HandleVideoNotWatched;
				VideoAdRequest.VideoAdCycleFailed += HandleVideoNotWatched;
				VideoAdRequest.Request(VideoAdRequest.VideoAdVariant.CRASH, HandleVideoWatched);
			}
			else
			{
				EndGame();
			}
		}

		private void StopListening()
		{
			VideoAdRequest.VideoAdCycleCanceled -= HandleVideoNotWatched;
			VideoAdRequest.VideoAdCycleFailed -= HandleVideoNotWatched;
		}

		private void HandleVideoWatched()
		{
			// Both subscriptions are dropped on either outcome, so a later crash does not fire
			// these handlers twice.
			StopListening();
			OnShouldGameEnd(CrashHandlingResult.Continue);
			GameManager.Instance.GameState = GameState.Playing;
		}

		private void HandleVideoNotWatched(VideoAdRequest.VideoAdVariant variant)
		{
			StopListening();
			EndGame();
		}

		private void EndGame()
		{
			OnShouldGameEnd(CrashHandlingResult.EndGame);
			// FinishGame with Failed does not save a score.
			GameManager.Instance.FinishGame(GameResult.Failed, 0);
		}
	}
}
