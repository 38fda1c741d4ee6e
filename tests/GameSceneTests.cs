/*
 * Xunit checks of a level's action camera, the markers built by its triggers, prop wake-up and
 * crash continuation. Start brings up the Game scene, runs one frame and starts play. Tests then
 * advance time with Play.Frames and call trigger methods through SendMessage. They observe which
 * camera is enabled and the global Time.timeScale, which an active action camera holds at 0.8 and
 * a hand-back returns to 1.
 */
using System;
using System.Collections.Generic;
using ParkingGame.Gameplay;
using UnityEngine;
using Xunit;

public class GameSceneTests
{
	/// <summary>
	/// The world positions that the in-trigger's three marker children are expected to have;
	/// AssertMarkers checks them in child order.
	/// </summary>
	private static readonly Vector3[] Places = { new Vector3(0f, 5f, -3f), new Vector3(10f, 5f, -3f), new Vector3(20f, 5f, -3f) };

	private static void Start()
	{
		Play.Fresh("Game");
		Play.Frames(1);
		GameManager.Instance.StartGame();
	}

	private static Camera Cam(string name)
	{
		return Scenes.Get<Camera>(name);
	}

	/// <summary>
	/// Each child must have become a marker: renamed "Camera Position", placed at its Places entry,
	/// and given a unit DrawBounds box coloured yellow.
	/// </summary>
	private static void AssertMarkers(Transform trigger)
	{
		Assert.Equal(3, trigger.childCount);
		for (int i = 0; i < 3; i++)
		{
			Transform marker = trigger.GetChild(i);
			Assert.Equal("Camera Position", marker.name);
			Assert.Equal(Places[i], marker.position);
			Assert.Equal(Vector3.one, marker.GetComponent<DrawBounds>().bounds.size);
			Assert.Equal(Color.yellow, marker.GetComponent<DrawBounds>().gizmoColorBase);
		}
	}

	[Fact]
	public void ActionCamRunsSlowLooksAtTheCarAndHandsBackAfterFiveScaledSeconds()
	{
		Start();
		Camera action = Cam("ActionCamera");
		ActionCameraController.Instance.ActivateActionCam();
		Assert.True(action.enabled);
		Assert.False(Cam("CarCamera").enabled);
		Assert.Equal(0.8f, Time.timeScale);
		// With the camera at (0,5,-3) and the car at (4,5,0), the difference is (4,0,3), whose
		// length is 5, so the expected facing is (0.8,0,0.6).
		action.transform.position = new Vector3(0f, 5f, -3f);
		Scenes.Named["Car"].transform.position = new Vector3(4f, 5f, 0f);
		// Six one-second frames at scale 0.8 make 4.8 scaled seconds, still under five, so the
		// action camera stays on.
		Play.Frames(6, 1f);
		Assert.Equal(new Vector3(0.8f, 0f, 0.6f), action.transform.forward);
		Assert.True(action.enabled);
		// 6.5 s of frames at 0.8 is 5.2 s of scaled time.
		Play.Frames(1, 0.5f);
		Assert.False(action.enabled);
		Assert.True(Cam("CarCamera").enabled);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void ActionCamHandsBackOnCrashRewindAndReload()
	{
		Start();
		Camera action = Cam("ActionCamera");
		Camera cab = Cam("CabView");
		ActionCameraController controller = ActionCameraController.Instance;
		controller.ActivateActionCam();
		// A crash hands back to the car camera and restores time scale 1.
		CrashHandling.Instance.Crash();
		Assert.False(action.enabled);
		Assert.True(Cam("CarCamera").enabled);
		Assert.Equal(1f, Time.timeScale);
		// Switching to the cab view first checks that a hand-back returns to the camera that was
		// active before, not always to the car camera.
		Cam("CarCamera").enabled = false;
		cab.enabled = true;
		controller.ActivateActionCam();
		Assert.False(cab.enabled);
		GameStateRecorder.Instance.Rewind();
		Assert.False(action.enabled);
		Assert.True(cab.enabled);
		Assert.False(Cam("CarCamera").enabled);
		Assert.Equal(1f, Time.timeScale);
		controller.ActivateActionCam();
		// LoadLevel and RestartGame hand back as well, each leaving time scale at 1.
		GameManager.Instance.LoadLevel();
		Assert.False(action.enabled);
		Assert.Equal(1f, Time.timeScale);
		controller.ActivateActionCam();
		GameManager.Instance.RestartGame();
		Assert.False(action.enabled);
		Assert.True(cab.enabled);
		Assert.Equal(1f, Time.timeScale);
		GameManager.Instance.StartGame();
		controller.ActivateActionCam();
		// With the crash video failing, the crash still disables the action camera and re-enables
		// the cab, but the test expects timeScale to stay at 0.8.
		PluginManager.VideoOutcome = PluginManager.VideoResult.Failed;
		CrashHandling.Instance.Crash();
		Assert.False(action.enabled);
		Assert.True(cab.enabled);
		Assert.Equal(0.8f, Time.timeScale);
	}

	[Fact]
	public void InTriggerShowsAMovingVehicleFromAMarkerOnceUntilItExitsAndOutTriggerHandsBack()
	{
		Start();
		GameObject car = Scenes.Named["Car"];
		Collider collider = car.GetComponent<Collider>();
		GameObject inTrigger = Scenes.Named["Trials_ActionCamInTrigger"];
		Camera action = Cam("ActionCamera");
		// This first enter comes before any velocity is set on the car, and no camera starts.
		inTrigger.SendMessage("OnTriggerEnter", collider);
		Assert.False(action.enabled);
		inTrigger.SendMessage("OnTriggerExit", collider);
		// After the exit the car moves at 8 on z. A collider of another object is ignored, and
		// only the car's own enter switches to the action camera at one of the marker places.
		car.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 8f);
		inTrigger.SendMessage("OnTriggerEnter", new GameObject("Other").AddComponent<Collider>());
		Assert.False(action.enabled);
		inTrigger.SendMessage("OnTriggerEnter", collider);
		Assert.True(action.enabled);
		Assert.False(Cam("CarCamera").enabled);
		Assert.Contains(action.transform.position, Places);
		Scenes.Named["Trials_ActionCamOutTrigger"].SendMessage("OnTriggerEnter", collider);
		Assert.False(action.enabled);
		Assert.True(Cam("CarCamera").enabled);
		Assert.Equal(1f, Time.timeScale);
		// A second enter without an exit in between does nothing; after an exit, the next enter
		// starts the camera again.
		inTrigger.SendMessage("OnTriggerEnter", collider);
		Assert.False(action.enabled);
		inTrigger.SendMessage("OnTriggerExit", collider);
		inTrigger.SendMessage("OnTriggerEnter", collider);
		Assert.True(action.enabled);
	}

	[Fact]
	public void InTriggerTurnsItsChildrenIntoMarkersThatSaveAndLoadWithTheLevel()
	{
		Play.Fresh("Game");
		Transform inTrigger = Scenes.Named["Trials_ActionCamInTrigger"].transform;
		Play.Frames(1);
		AssertMarkers(inTrigger);
		// The saved data holds the marker count and each marker position as a float triple.
		Dictionary<object, object> saved = inTrigger.GetComponent<ActionCameraTriggerController>().SaveParameters();
		Assert.Equal(3, saved["cameraAmount"]);
		Assert.Equal(new[] { new[] { 0f, 5f, -3f }, new[] { 10f, 5f, -3f }, new[] { 20f, 5f, -3f } }, (float[][])saved["vectorFloats"]);
		Transform outTrigger = Scenes.Named["Trials_ActionCamOutTrigger"].transform;
		Assert.Equal(0, outTrigger.childCount);
		// Loading into the out-trigger, which has no children, builds three matching markers from
		// the saved data.
		outTrigger.GetComponent<ActionCameraTriggerController>().LoadParameters(saved);
		AssertMarkers(outTrigger);
		// Loading four triples into the in-trigger, which already has three markers, leaves a
		// fourth child at (30,5,-3).
		saved["vectorFloats"] = new[] { new[] { 0f, 5f, -3f }, new[] { 10f, 5f, -3f }, new[] { 20f, 5f, -3f }, new[] { 30f, 5f, -3f } };
		saved["cameraAmount"] = 4;
		inTrigger.GetComponent<ActionCameraTriggerController>().LoadParameters(saved);
		Assert.Equal(new Vector3(30f, 5f, -3f), inTrigger.GetChild(3).position);
	}

	[Fact]
	public void SleepingPropsWakeWhenTheLevelLoads()
	{
		Play.Fresh("Game");
		// The cone starts asleep and wakes in the first frame. After it is put back to sleep,
		// RestartGame wakes it again, and the barrel is awake too.
		Rigidbody cone = Scenes.Get<Rigidbody>("Cone");
		Assert.True(cone.IsSleeping());
		Play.Frames(1);
		Assert.False(cone.IsSleeping());
		cone.Sleep();
		GameManager.Instance.RestartGame();
		Assert.False(cone.IsSleeping());
		Assert.False(Scenes.Get<Rigidbody>("Barrel").IsSleeping());
	}

	[Fact]
	public void CrashContinuesOnlyWhenTheCrashVideoIsWatched()
	{
		Start();
		List<string> asked = new List<string>();
		List<CrashHandling.CrashHandlingResult> results = new List<CrashHandling.CrashHandlingResult>();
		// Records the variant and the game state at the moment each video cycle starts.
		Action<VideoAdRequest.VideoAdVariant> started = variant => asked.Add(variant + " " + GameManager.Instance.GameState);
		CrashHandling.Instance.ShouldGameEnd += results.Add;
		VideoAdRequest.VideoAdCycleStarted += started;
		try
		{
			// The first crash keeps play going, and the first ShouldGameEnd result is Continue.
			CrashHandling.Instance.Crash();
			Assert.Equal(GameState.Playing, GameManager.Instance.GameState);
			foreach (PluginManager.VideoResult outcome in new[] { PluginManager.VideoResult.Cancelled, PluginManager.VideoResult.Failed, PluginManager.VideoResult.Watched })
			{
				// Before each further crash, the round is finished and play restarts.
				GameManager.Instance.FinishGame(GameResult.Successful, 3);
				GameManager.Instance.StartGame();
				PluginManager.VideoOutcome = outcome;
				if (outcome == PluginManager.VideoResult.Watched)
				{
					// Watched is paired with no internet, so this crash ends the game too, like
					// the cancelled and failed ones.
					Application.internetReachability = NetworkReachability.NotReachable;
				}
				CrashHandling.Instance.Crash();
				Assert.Equal(GameState.EndGameScreen, GameManager.Instance.GameState);
				Assert.Equal(GameResult.Failed, GameManager.Instance.GameResult);
			}
		}
		finally
		{
			VideoAdRequest.VideoAdCycleStarted -= started;
		}
		// Four crashes give four ShouldGameEnd results but only three cycle starts, so one crash
		// resolves without a video cycle; each cycle that does start finds the state
		// CheckingContinue.
		Assert.Equal(new[] { "CRASH CheckingContinue", "CRASH CheckingContinue", "CRASH CheckingContinue" }, asked);
		Assert.Equal(new[] { CrashHandling.CrashHandlingResult.Continue, CrashHandling.CrashHandlingResult.EndGame, CrashHandling.CrashHandlingResult.EndGame, CrashHandling.CrashHandlingResult.EndGame }, results);
	}
}
