/*
 * Runs a short-lived action camera that watches the player's vehicle. ActivateActionCam disables
 * whichever game camera is enabled and records it in deactivatedCam. It then enables this camera
 * and slows time to 0.8. Update keeps the camera aimed at the car and switches back after
 * maxActiveDuration seconds. Level loads, restarts, crash results and recorder rewinds also switch
 * back through DisactivateActionCam, which restores normal time unless the game has ended.
 */
using System;
using ParkingGame.Cameras;
using ParkingGame.Gameplay;
using UnityEngine;

public class ActionCameraController : MonoBehaviour
{
	public Camera cam;

	public Camera deactivatedCam;

	private Vehicle car;

	private float activationTime;

	private float maxActiveDuration;

	public float minSpeedForActionCamTrigger;

	private static ActionCameraController instance;

	public static ActionCameraController Instance
	{
		get
		{
			if (instance == null)
			{
				// The lookup runs until a controller is found and is then cached; with no
				// controller in the scene it stays null, which the trigger checks for.
				instance = (UnityEngine.Object.FindObjectOfType(typeof(ActionCameraController)) as ActionCameraController);
			}
			return instance;
		}
	}

	public event Action ActionCamTriggered;

	private void OnActionCamTriggered()
	{
		if (this.ActionCamTriggered != null)
		{
			this.ActionCamTriggered();
		}
	}

	public event Action ActionCamDisabled;

	private void OnActionCamDisabled()
	{
		if (this.ActionCamDisabled != null)
		{
			this.ActionCamDisabled();
		}
	}

	private void Start()
	{
		this.cam = base.gameObject.GetComponent<Camera>();
		// Starting from the car camera gives DisactivateActionCam a camera to re-enable even
		// before any activation.
		this.deactivatedCam = CameraSettingsManager.Instance.CarCamera.camera;
		// Runs before the events are hooked up: it picks up the current vehicle and closes this
		// camera if it starts enabled.
		this.HandleLevelReload();
		this.maxActiveDuration = 5f;
		this.minSpeedForActionCamTrigger = 0f;
		if (GameManager.Instance)
		{
			GameManager.Instance.LevelLoaded += this.HandleLevelReload;
			GameManager.Instance.GameRestart += this.HandleLevelReload;
		}
		if (CrashHandling.Instance)
		{
			CrashHandling.Instance.ShouldGameEnd += this.HandleShouldGameEnd;
		}
		// Rewind handling is subscribed only if recording is enabled at start.
		if (GameStateRecorder.Instance != null && GameStateRecorder.Instance.RecordingEnabled)
		{
			GameStateRecorder.Instance.StateChanged += this.HandleStateChanged;
		}
	}

	private void HandleStateChanged(GameStateRecorder.RecorderState state)
	{
		if (state == GameStateRecorder.RecorderState.Rewinding && this.cam.enabled)
		{
			this.DisactivateActionCam(false);
		}
	}

	private void HandleShouldGameEnd(CrashHandling.CrashHandlingResult result)
	{
		if (this.cam.enabled)
		{
			// When the crash ends the game, the time scale is left at 0.8 instead of being set
			// back to 1.
			this.DisactivateActionCam(result == CrashHandling.CrashHandlingResult.EndGame);
		}
	}

	private void Update()
	{
		if (this.cam.enabled)
		{
			if (this.car)
			{
				base.transform.LookAt(this.car.gameObject.transform.position);
			}
			// Time.time is scaled, so at a 0.8 time scale the 5 seconds last about 6.25 real
			// seconds.
			if (Time.time - this.activationTime > this.maxActiveDuration)
			{
				this.DisactivateActionCam(false);
			}
		}
	}

	public void ActivateActionCam()
	{
		// The three checks run in order and the last enabled match wins: car camera, then cab
		// camera, then the cab camera's first child.
		if (CameraSettingsManager.Instance.CarCamera.camera.enabled)
		{
			this.deactivatedCam = CameraSettingsManager.Instance.CarCamera.camera;
		}
		if (CameraSettingsManager.Instance.CabCamera.GetComponent<Camera>() != null && CameraSettingsManager.Instance.CabCamera.GetComponent<Camera>().enabled)
		{
			this.deactivatedCam = CameraSettingsManager.Instance.CabCamera.GetComponent<Camera>();
		}
		if (CameraSettingsManager.Instance.CabCamera.transform.GetChild(0).GetComponent<Camera>() != null && CameraSettingsManager.Instance.CabCamera.transform.GetChild(0).GetComponent<Camera>().enabled)
		{
			this.deactivatedCam = CameraSettingsManager.Instance.CabCamera.transform.GetChild(0).GetComponent<Camera>();
		}
		this.deactivatedCam.enabled = false;
		this.cam.enabled = true;
		this.activationTime = Time.time;
		Time.timeScale = 0.8f;
	}

	public void DisactivateActionCam(bool gameEnded)
	{
		this.deactivatedCam.enabled = true;
		this.cam.enabled = false;
		if (!gameEnded)
		{
			Time.timeScale = 1f;
		}
	}

	public void ResetTimeScale()
	{
	}

	public void HandleLevelReload()
	{
		this.car = GameManager.Instance.Vehicle;
		if (this.cam.enabled)
		{
			this.DisactivateActionCam(false);
		}
	}

	private void OnDestroy()
	{
		if (GameManager.Instance)
		{
			GameManager.Instance.LevelLoaded -= this.HandleLevelReload;
			GameManager.Instance.GameRestart -= this.HandleLevelReload;
		}
		if (CrashHandling.Instance)
		{
			CrashHandling.Instance.ShouldGameEnd -= this.HandleShouldGameEnd;
		}
		if (GameStateRecorder.Instance != null)
		{
			GameStateRecorder.Instance.StateChanged -= this.HandleStateChanged;
		}
	}
}
