/*
 * Plays the engine's part in building scenes. Build runs on each sceneLoaded and, chosen by scene
 * name, creates GameObjects, attaches the game's components and fills the fields they read. Every
 * object goes through Make, which registers it in Named, so Program and the helpers Get, Click,
 * Open and Close can reach it by name. Named is shared across scenes: a later object with the same
 * name replaces the entry, and entries from earlier scenes are not removed. Components are added
 * in an order that matters, because an active object's Awake runs inside AddComponent.
 */
using System.Collections.Generic;
using IAP;
using ParkingGame.Cameras;
using ParkingGame.Gameplay;
using ParkingGame.Waypoints;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine's part: builds each scene's objects, on sceneLoaded, with the inspector values that the
/// scripts read. Named holds the objects of the scenes built so far, by name.
/// </summary>
public static class Scenes
{
	public const string First = "init";

	public static readonly Dictionary<string, GameObject> Named = new Dictionary<string, GameObject>();

	public static void Build(Scene scene)
	{
		Debug.Log("== scene " + scene.name);
		// Scene names with no case build nothing.
		switch (scene.name)
		{
		case First:
			BuildFirst();
			break;
		case "loading":
			Make("ApplicationInitialization").AddComponent<ApplicationInitialization>();
			break;
		case UnitySceneManager.MenuSceneName:
			BuildMenu();
			break;
		case UnitySceneManager.GameSceneName:
			BuildGame();
			break;
		}
	}

	public static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		// Each object gets a RectTransform, which Label relies on when it casts transform to set
		// sizeDelta.
		GameObject gameObject = new GameObject(name, typeof(RectTransform));
		if (parent != null)
		{
			gameObject.transform.parent = parent.transform;
		}
		// Objects made inactive do not run Awake until something activates them, as MenuManager
		// later does for the windows.
		gameObject.SetActive(active);
		// Overwrites any earlier object of the same name; for example, the game scene's Shop
		// replaces the menu scene's.
		Named[name] = gameObject;
		return gameObject;
	}

	public static T Get<T>(string name) where T : Component
	{
		// Throws KeyNotFoundException for an unknown name, and returns null if the object has no
		// T.
		return Named[name].GetComponent<T>();
	}

	/// <summary>
	/// A player's click on the named object.
	/// </summary>
	public static void Click(string name)
	{
		// SendMessage also reaches the protected OnMouseUpAsButton of Button and its overrides.
		Named[name].SendMessage("OnMouseUpAsButton");
	}

	/// <summary>
	/// What a scene's button that opens or closes the named window calls.
	/// </summary>
	public static void Open(string name)
	{
		// The object must carry a MenuWindow, as the ones made by Windows and UnlockLevelButton
		// do.
		MenuManager.Instance.OpenMenu(Get<MenuWindow>(name));
	}

	public static void Close(string name)
	{
		MenuManager.Instance.CloseMenu(Get<MenuWindow>(name));
	}

	private static Text Label(string name, float height)
	{
		GameObject gameObject = Make(name);
		((RectTransform)gameObject.transform).sizeDelta = new Vector2(600f, height);
		return gameObject.AddComponent<Text>();
	}

	private static void Windows(params string[] names)
	{
		foreach (string name in names)
		{
			// Windows start inactive; MenuManager.OpenMenu activates them.
			Make(name, null, false).AddComponent<MenuWindow>();
		}
	}

	private static T Command<T>(string name) where T : ButtonCommand
	{
		GameObject gameObject = Make(name);
		// Button comes first because ButtonCommand.Awake, which runs as T is added, looks up the
		// sibling Button and subscribes to it.
		gameObject.AddComponent<Button>();
		return gameObject.AddComponent<T>();
	}

	private static void BuildFirst()
	{
		InitManager initManager = Make("InitManager").AddComponent<InitManager>();
		// Both start inactive.
		initManager.jiankang = Make("jiankang", null, false);
		initManager._loading = Make("_loading", null, false);
	}

	private static void BuildMenu()
	{
		Windows("Settings", "Shop", "GameMode", "Levels", "Loading");
		About about = Make("About").AddComponent<About>();
		about.yh = Label("yh", 300f);
		about.ys = Label("ys", 500f);
		about.company = Label("company", 40f);
		about.iphon = Make("iphon");
		about.more = Make("more");
		about.mask = Make("mask").transform;
		about._ysRect = (RectTransform)Make("ysRect").transform;
		about._yhRect = (RectTransform)Make("yhRect").transform;
		Make("AgeAdaptation").AddComponent<AgeAdaptationManager>();
		jiesuo unlock = Command<jiesuo>("jiesuo");
		unlock.go = Make("jiesuoLocked");
		unlock.go1 = Make("jiesuoOpen");
		jiesuo1 unlock1 = Command<jiesuo1>("jiesuo1");
		unlock1.go = Make("jiesuo1Locked");
		unlock1.go1 = Make("jiesuo1Open");
		jishiqi timer = Make("jishiqi").AddComponent<jishiqi>();
		timer.dialogPanel1 = Make("jishiqiDialog", null, false);
		timer.dialogText1 = Label("jishiqiText", 40f);
		jishiqi1 timer1 = Make("jishiqi1").AddComponent<jishiqi1>();
		timer1.dialogPanel1 = Make("jishiqi1Dialog", null, false);
		timer1.dialogText1 = Label("jishiqi1Text", 40f);
		GameObject player = Make("Player");
		player.AddComponent<exSpriteAnimation>();
		player.AddComponent<Player>().character = player.AddComponent<exSprite>();
		// fx is made as a child of Player.
		player.AddComponent<SpAnimEventHandle>().fx = Make("fx", player).AddComponent<ParticleEmitter>();
		GameObject wings = Make("Wings");
		Make("trail", wings).AddComponent<ParticleEmitter>();
		Make("hiddenTrail", wings, false).AddComponent<ParticleEmitter>();
		wings.AddComponent<FlyScript>();
		wings.AddComponent<activateTrails>();
		Command<AddCurrencyCommand>("AddCoins").currencyCount = 50;
		Command<AddGameItemCommand>("AddRewind").itemID = GameItemID.rewind;
		// The menu and game scenes get the same unlock button and popup.
		UnlockLevelButton();
	}

	private static void UnlockLevelButton()
	{
		// The unlock screen is a popup over the window it unlocks from.
		Make("UnlockLevel", null, false).AddComponent<MenuWindow>().isPopup = true;
		UnlockLevel unlockLevel = Make("UnlockLevelButton").AddComponent<UnlockLevel>();
		// menuName names the popup made just above.
		unlockLevel.menuName = "UnlockLevel";
		unlockLevel.LevelID = 2;
	}

	private static void BuildGame()
	{
		GameObject car = Make("Car");
		car.layer = LayerMask.NameToLayer("Vehicle");
		car.AddComponent<Rigidbody>();
		car.AddComponent<Collider>();
		// GameManager's Awake raises InstanceInit inside AddComponent, before Vehicle is assigned
		// here; its Start, which loads the level, runs later.
		Make("GameManager").AddComponent<GameManager>().Vehicle = car.AddComponent<Vehicle>();
		Make("GameStateRecorder").AddComponent<GameStateRecorder>().RecordingEnabled = true;
		Make("CrashHandling").AddComponent<CrashHandling>();
		GameObject carCamera = Make("CarCamera");
		CameraSettingsManager cameras = Make("CameraSettings").AddComponent<CameraSettingsManager>();
		cameras.CarCamera = carCamera.AddComponent<CarCamera>();
		// The CarCamera component's camera field points at the Camera on the same object.
		cameras.CarCamera.camera = carCamera.AddComponent<Camera>();
		cameras.CabCamera = Make("CabCamera");
		// CabView is a child of CabCamera, and its camera starts disabled.
		Make("CabView", cameras.CabCamera).AddComponent<Camera>().enabled = false;
		GameObject actionCamera = Make("ActionCamera");
		actionCamera.AddComponent<Camera>().enabled = false;
		actionCamera.AddComponent<ActionCameraController>();
		GameObject inTrigger = Make("Trials_ActionCamInTrigger");
		for (int i = 0; i < 3; i++)
		{
			// The markers sit at x = 0, 10 and 20, all at y 5 and z −3.
			Make("Marker" + i, inTrigger).transform.position = new Vector3(10f * i, 5f, -3f);
		}
		inTrigger.AddComponent<ActionCameraTriggerController>();
		Make("Trials_ActionCamOutTrigger").AddComponent<ActionCameraTriggerController>();
		GameObject props = Make("Props");
		// The cone's body starts asleep; the barrel's does not.
		Make("Cone", props).AddComponent<Rigidbody>().Sleep();
		Make("Barrel", props).AddComponent<Rigidbody>();
		props.AddComponent<AdditionalRigidbodyHelper>();
		GameObject waypoints = Make("Waypoints");
		for (int i = 0; i < 4; i++)
		{
			// Four children, so WaypointManager.Count is 4.
			Make("Waypoint" + i, waypoints);
		}
		waypoints.AddComponent<WaypointManager>();
		GameObject doubleReward = Make("DoubleReward", null, false);
		// The double-reward button starts hidden, and a click on it goes through a
		// CURRENCY_REWARD_DOUBLE video request.
		doubleReward.AddComponent<ConditionalButton>().videoAdVariant = VideoAdRequest.VideoAdVariant.CURRENCY_REWARD_DOUBLE;
		AddCurrencyRewardAtEndOfGame reward = Make("Reward").AddComponent<AddCurrencyRewardAtEndOfGame>();
		reward.notEarnedGoldYetObject = Make("NotEarnedGoldYet", null, false);
		reward.doubleRewardButton = doubleReward;
		// Shop, GameMode, Levels and Loading are made again here, replacing the menu scene's
		// entries in Named.
		Windows("EndGameMenu", "PauseMenu", "Shop", "GameMode", "Levels", "Loading");
		Make("ShowInMode").AddComponent<ShowInMode>().element = Make("CustomBanner", null, false);
		Make("DragObserver").AddComponent<DragObserver>();
		UnlockLevelButton();
	}
}
