/*
 * Turns game, menu, ad, store and social events into named analytics events sent through
 * PluginManager.LogEvent. Init subscribes handlers to the global event sources, and
 * HandleGameManagerInstanceInit later builds the shared levelData parameters and subscribes the
 * per-game handlers on each new GameManager. Most event names are an ActivityEvent member name,
 * often followed by an underscore and a one-based level number, and menu handlers choose an event
 * by the loaded scene and the name of the current or opened menu window. A CurrentLevelData record
 * follows one level across restarts and rewinds, so tries and rewinds are logged on its first
 * success, or tries and fail progress when it is left unfinished for another level or scene.
 */
using UnityEngine;
using System.Collections.Generic;
using ParkingGame.Scoring;
using IAP;
using Settings;
using ParkingGame.Gameplay;
using ParkingGame.Levels;
using ParkingGame.GameConfiguration;
using ParkingGame.Waypoints;

namespace PluginAgents
{
    /// <summary>
    /// Lazily created singleton that handles no events until Init has been called on it.
    /// </summary>
    public class StatsTrackingController
    {
        #region Fields

        /// <summary>
        /// Menu window names compared against MenuWindow.name to tell which screen an event came
        /// from; gameModeMenuName is also the game-mode key inside levelData.
        /// </summary>
        private const string levelsMenuName = "Levels";
        private const string endGameMenuName = "EndGameMenu";
        private const string settingsMenuName = "Settings";
        private const string storeMenuName = "Shop";
        private const string gameModeMenuName = "GameMode";

        /// <summary>
        /// Progress of the level being played: created in HandleLevelLoaded, updated by the
        /// restart, rewind and finish handlers, and set to null when a scene load starts.
        /// </summary>
        private CurrentLevelData currentLevelData;

        /// <summary>
        /// Parameters attached to per-game events; rebuilt each time a GameManager instance is
        /// initialised, and null before the first one.
        /// </summary>
        private Dictionary<string, string> levelData;

        #endregion

        #region Fields

        private static StatsTrackingController instance;

        #endregion

        #region Properties

        /// Gets instance
        public static StatsTrackingController Instance
        {
            get
            {
                // Created on first access only; the constructor subscribes nothing, so Init must
                // still be called.
                if (instance == null)
                {
                    instance = new StatsTrackingController();
                }

                return instance;
            }
        }

        #endregion

        #region Game events handling

        /// Init this instance
        public void Init()
        {
            // Handlers are added, not replaced, so each Init call adds another set of
            // subscriptions. Game-level events such as GameStarted are subscribed later, in
            // HandleGameManagerInstanceInit, because they belong to each new GameManager instance.
            GameManager.InstanceInit += HandleGameManagerInstanceInit;

            MenuManager.Instance.MenuOpened += HandleMenuOpened;
            MenuManager.Instance.MenuOpen += HandleMenuOpen;

            VideoAdRequest.VideoAdCycleStarted += HandleVideoAdCycleStarted;

            LevelScoreDataManager.Instance.LevelUnlocked += HandleLevelUnlocked;

            StoreManager.Instance.InAppPurchuaseSuccess += HandleInAppPurchuaseSuccess;
            StoreManager.Instance.InAppPurchuaseStarted += HandleInAppPurchuaseStarted;
            StoreManager.Instance.InAppPurchuaseStoreKitStarted += HandleInAppPurchuaseStoreKitStarted;

            AdManager.MoreGamesOpen += HandleMoreGamesOpen;

            // VideoAdCycleStarted has two handlers: HandleVideoAdCycleStarted logs the
            // continue-after-crash case, and VideoAdRequestEvent logs every request.
            VideoAdRequest.VideoAdCycleStarted += VideoAdRequestEvent;
            VideoAdRequest.VideoAdCycleCompleted += VideoAdSuccessEvent;
            VideoAdRequest.VideoAdCycleCanceled += VideoAdCanceledEvent;
            VideoAdRequest.VideoAdCycleFailed += VideoAdFailedEvent;

            GameSettings.Instance.levelSettings.GameModeChanged += HandleGameModeChanged;

            SocialAgent.OpeningSharePanel += HandleOpeningSharePanel;
            SocialAgent.OpeningRateThisApp += HandleOpeningRateThisApp;

            UnitySceneManager.LoadSceneStarted += HandleLoadSceneStarted;
        }

        /// <summary>
        /// Runs as a scene load begins. Going from the game scene to the menu logs a back-to-menu
        /// event with the one-based level number, for example LevelIndex 4 on a failed run gives
        /// BACK_TO_MAIN_MENU_FAIL_LEVEL_5.
        /// </summary>
        void HandleLoadSceneStarted(string sceneName)
        {
            if (UnitySceneManager.CurrentSceneEquals(UnitySceneManager.GameSceneName) &&
                sceneName == UnitySceneManager.MenuSceneName)
            {
                /// Back to main menu from
                /// EndGameMenu/SuccessScreen
                /// EndGameMenu/TimeIsOver
                /// EndGameMenu/FailScreen
                if (GameManager.Instance.GameState == GameState.EndGameScreen &&
                    GameManager.Instance.GameResult == GameResult.Successful)
                {
                    LogEvent(ActivityEvent.BACK_TO_MAIN_MENU_SUCCESS_LEVEL + "_" + (GameManager.Instance.LevelIndex + 1).ToString());
                }
                else
                {
                    // Every other exit to the menu lands here, including leaving during play or
                    // from a failed or timed-out end screen.
                    LogEvent(ActivityEvent.BACK_TO_MAIN_MENU_FAIL_LEVEL + "_" + (GameManager.Instance.LevelIndex + 1).ToString());
                }
            }

            // Any scene load ends tracking of the current level; if it was unfinished, its restart
            // count is logged as tries along with the quarter of the route reached.
            if (currentLevelData != null)
            {
                if (!currentLevelData.wasFinished)
                {
                    // game was intterupet
                    // create a counter of interruption
                    LogEvent(ActivityEvent.TRIES_SKIPPED_LEVEL + "_" + (GameManager.Instance.LevelIndex + 1), new Dictionary<string, string>
                    {
                        { "triesCount", currentLevelData.restartCounter.ToString() }
                    });

                    //"LvlXX" event fail progress in level
                    LogLevelFailProgress(GameManager.Instance.LevelIndex);
                }
                // Clearing the record makes the next HandleLevelLoaded start a fresh one instead
                // of treating the load as a restart.
                currentLevelData = null;
            }
        }

        /// Handles rating from EndGameMenu, ModesMenu
        void HandleOpeningRateThisApp()
        {
            // Each helper checks its own scene, menu scene versus game scene, so at most one of
            // the two events is logged per call.
            MainMenuActivity(ActivityEvent.MAIN_MENU_RATE_ME);
            EndScreenActivityWithLevel(ActivityEvent.END_SCREEN_RATE_ME_LEVEL);
        }

        /// Handles Sharing from EndGameMenu, ModesMenu
        void HandleOpeningSharePanel()
        {
            MainMenuActivity(ActivityEvent.MAIN_MENU_SHARE);
            EndScreenActivityWithLevel(ActivityEvent.END_SCREEN_SHARE_LEVEL);
        }

        /// <summary>
        /// Logs only while the menu scene is loaded.
        /// </summary>
        void MainMenuActivity(ActivityEvent eventNameMainMenu)
        {
            if (UnitySceneManager.CurrentSceneEquals(UnitySceneManager.MenuSceneName))
            {
                LogEvent(eventNameMainMenu);
            }
        }

        /// <summary>
        /// Logs only in the game scene while EndGameMenu is the current menu, appending LevelIndex
        /// + 1 as the level number.
        /// </summary>
        void EndScreenActivityWithLevel(ActivityEvent eventNameEndScreen)
        {
            if (UnitySceneManager.CurrentSceneEquals(UnitySceneManager.GameSceneName) &&
                MenuManager.Instance.CurrentMenu != null && MenuManager.Instance.CurrentMenu.name == endGameMenuName &&
                GameManager.Instance != null)
            {
                /// Any event in EndGameMenu
                LogEvent(eventNameEndScreen + "_" + (GameManager.Instance.LevelIndex + 1).ToString());
            }
        }

        /// Handles menu opened
        void HandleMenuOpen(MenuWindow menuWindow)
        {
            // The opened window and CurrentMenu are checked separately: when the opened window is
            // the unlock screen, the current menu tells whether it came from Levels or from
            // EndGameMenu, and the level ID is taken from UnlockLevel as it stands.
            if (MenuManager.Instance.CurrentMenu != null && UnlockLevel.Instance != null && menuWindow.name == UnlockLevel.Instance.menuName)
            {
                /// LevelsMenu UnlockLevelScreen - "UnlockForFreeLevel_XX"
                if (MenuManager.Instance.CurrentMenu.name == levelsMenuName)
                {
                    LogEvent(ActivityEvent.UNLOCK_FOR_FREE_LEVEL + "_" + UnlockLevel.Instance.LevelID);
                }
                //EndGameMenu Unlock - "EndScreenNextLevel_XX"
                else if (MenuManager.Instance.CurrentMenu.name == endGameMenuName)
                {
                    LogEvent(ActivityEvent.END_SCREEN_NEXT_LEVEL + "_" + UnlockLevel.Instance.LevelID);
                }
            }

            // In the menu scene, opening Settings or Shop logs a main-menu event; other windows
            // log nothing here.
            if (UnitySceneManager.CurrentSceneEquals(UnitySceneManager.MenuSceneName))
            {
                //ModesMenu Settings - "MainMenuOptions"
                if (menuWindow.name == settingsMenuName)
                {
                    LogEvent(ActivityEvent.MAIN_MENU_OPTIONS);
                }
                //ModesMenu Store - "MainMenuStore"
                else if (menuWindow.name == storeMenuName)
                {
                    LogEvent(ActivityEvent.MAIN_MENU_STORE);
                }
            }
            else if (UnitySceneManager.CurrentSceneEquals(UnitySceneManager.GameSceneName))
            {
                // Store
                if (menuWindow.name == storeMenuName && MenuManager.Instance.WindowsCycle.Count > 0 &&
                    MenuManager.Instance.WindowsCycle[MenuManager.Instance.WindowsCycle.Count - 1].name == endGameMenuName)
                {
                    // In the game scene the store counts as opened from the end screen only when
                    // the last entry of WindowsCycle is EndGameMenu; the Count check skips an
                    // empty cycle before indexing.
                    LogEvent(ActivityEvent.END_SCREEN_STORE_LEVEL + "_" + (GameManager.Instance.LevelIndex + 1).ToString());
                }
            }
        }

        void HandleGameModeChanged(GameMode gameMode)
        {
            if (UnitySceneManager.CurrentSceneEquals(UnitySceneManager.MenuSceneName))
            {
                // A mode change logs a Play event only in the menu scene, with one window in the
                // cycle fully open or two with the current one still opening; mode changes in
                // other situations are ignored. The mode name is upper-cased and appended.
                if ((MenuManager.Instance.WindowsInCycle == 1 &&
                    MenuManager.Instance.CurrentMenu.CurrentMenuState == MenuWindow.MenuState.Open) ||
                    (MenuManager.Instance.WindowsInCycle == 2 &&
                    MenuManager.Instance.CurrentMenu.CurrentMenuState == MenuWindow.MenuState.Opening))
                {
                    // modes menu "Play"->_Mode
                    LogEvent(ActivityEvent.PLAY_BUTTON + "_" + gameMode.ToString().ToUpper());

                    //First time log
                    if (RemotePrefsAgent.GetInt(PrefNamesInt.FirstModeSelectLogged.ToString()) == 0)
                    {
                        // The remote pref FirstModeSelectLogged gates the first-launch event while
                        // it reads 0; setting it to 1 keeps it from being logged again.
                        LogEvent(ActivityEvent.PLAY_BUTTON_FIRST_LAUNCH + "_" + gameMode.ToString().ToUpper());
                        RemotePrefsAgent.SetInt(PrefNamesInt.FirstModeSelectLogged.ToString(), 1);
                    }
                }
            }
        }

        /// <summary>
        /// Each ad outcome logs two events, a plain one and one suffixed with the ad variant name,
        /// so both totals and per-variant counts are recorded.
        /// </summary>
        void VideoAdFailedEvent(VideoAdRequest.VideoAdVariant videoAdVariant)
        {
            LogEvent(ActivityEvent.VIDEO_AD_FAIL);
            LogEvent(ActivityEvent.VIDEO_AD_FAIL + "_" + videoAdVariant.ToString());
        }

        void VideoAdCanceledEvent(VideoAdRequest.VideoAdVariant videoAdVariant)
        {
            LogEvent(ActivityEvent.VIDEO_AD_CANCEL);
            LogEvent(ActivityEvent.VIDEO_AD_CANCEL + "_" + videoAdVariant.ToString());
        }

        void VideoAdSuccessEvent(VideoAdRequest.VideoAdVariant videoAdVariant)
        {
            LogEvent(ActivityEvent.VIDEO_AD_SUCCESS);
            LogEvent(ActivityEvent.VIDEO_AD_SUCCESS + "_" + videoAdVariant.ToString());
        }

        void VideoAdRequestEvent(VideoAdRequest.VideoAdVariant videoAdVariant)
        {
            LogEvent(ActivityEvent.VIDEO_AD_REQUESTED);
            LogEvent(ActivityEvent.VIDEO_AD_REQUESTED + "_" + videoAdVariant.ToString());
            //VIDEO_AD_CONTINUE
            if (videoAdVariant == VideoAdRequest.VideoAdVariant.CRASH && GameManager.Instance != null)
            {
                // A CRASH-variant request with a live GameManager also logs VIDEO_AD_CONTINUE with
                // the current levelData.
                LogEvent(ActivityEvent.VIDEO_AD_CONTINUE, levelData);
            }
        }

        void HandleMoreGamesOpen()
        {
            MenuWindow currentMenuWindow = MenuManager.Instance.CurrentMenu;
            // With no current menu the "menu" parameter is sent as an empty string.
            string currentMenuName = string.Empty;
            if (currentMenuWindow != null)
            {
                currentMenuName = currentMenuWindow.name;
            }

            var eventContext = new Dictionary<string, string> { { "menu", currentMenuName } };
            LogEvent(ActivityEvent.MORE_GAMES, eventContext);

            // Also logged as an end-screen event when EndGameMenu is current in the game scene.
            EndScreenActivityWithLevel(ActivityEvent.END_SCREEN_MORE_GAMES_LEVEL);
        }

        void HandleInAppPurchuaseStoreKitStarted(string iapName)
        {
            // The three store handlers append the purchase name to the event and share the menu
            // context from CreateInappEventContext.
            LogEvent(ActivityEvent.PURCHASE_STARTED + "_" + iapName, CreateInappEventContext());
        }

        void HandleInAppPurchuaseStarted(string iapName)
        {
            LogEvent(ActivityEvent.STORE_POPUP_OPENED + "_" + iapName, CreateInappEventContext());
        }

        void HandleInAppPurchuaseSuccess(string iapName)
        {
            LogEvent(ActivityEvent.PURCHASE_FINISHED + "_" + iapName, CreateInappEventContext());
        }

        /// <summary>
        /// The MenuWindow value is the scene name, an underscore, then the current menu name, else
        /// "Popup_" plus the popup name, else NONE; a current menu wins over a popup.
        /// </summary>
        Dictionary<string, string> CreateInappEventContext()
        {
            var eventContext = new Dictionary<string, string>();

            string menuName = string.Empty;
            if (MenuManager.Instance.CurrentMenu != null)
            {
                menuName = MenuManager.Instance.CurrentMenu.name;
            }
            else if (MenuManager.Instance.CurrentPopupMenu != null)
            {
                menuName = "Popup_" + MenuManager.Instance.CurrentPopupMenu.name;
            }
            else
            {
                menuName = "NONE";
            }

            eventContext["MenuWindow"] = UnitySceneManager.CurrentSceneName + "_" + menuName;

            return eventContext;
        }

        void HandleLevelUnlocked(GameMode gameMode, GameDifficulty gameDifficulty, VehicleType vehicleType, int levelIndex)
        {
            // The unlock arguments are not used: the event is chosen by the current menu, Levels
            // for a free unlock and EndGameMenu for a skip, and it carries levelData rather than
            // the unlocked level.
            MenuWindow currentMenu = MenuManager.Instance.CurrentMenu;
            if (currentMenu != null)
            {
                //ModesMenu Levels - _VideoAdFreeUnlock
                if (currentMenu.name == levelsMenuName)
                {
                    LogEvent(ActivityEvent.VIDEO_AD_UNLOCK, levelData);
                }
                //EndGameMenu Skip - _VideoAdSkipLevelXX
                else if (currentMenu.name == endGameMenuName)
                {
                    LogEvent(ActivityEvent.VIDEO_AD_SKIP_LEVEL, levelData);
                }
            }
        }

        void HandleVideoAdCycleStarted(VideoAdRequest.VideoAdVariant videoAdVariant)
        {
            // Logs VIDEO_AD_CRASH whatever the ad variant, but only while the game is in the
            // CheckingContinue state.
            if (GameManager.Instance != null && GameManager.Instance.GameState == GameState.CheckingContinue)
            {
                LogEvent(ActivityEvent.VIDEO_AD_CRASH, levelData);
            }
        }

        void HandleMenuOpened(MenuWindow menuWindow)
        {
            // The game-mode menu opened inside the game scene is logged as a restart-mode choice.
            if (menuWindow.name == gameModeMenuName && UnitySceneManager.CurrentSceneEquals(UnitySceneManager.GameSceneName))
            {
                LogEvent(ActivityEvent.RESTART_GAME_MODE_OPENED, levelData);
            }
        }

        void HandleGameManagerInstanceInit()
        {
            // The Level value is a global number: level counts of every mode listed before the
            // current one in GameModeOrder are added to the number parsed from the level name.
            GameMode[] gameModesArray = GameConfigDataManager.Instance.Config.GameModeOrder;
            int levelsPassed = 0;

            for (int i = 0; i < gameModesArray.Length; i++)
            {
                if (gameModesArray[i] == GameSettings.Instance.levelSettings.GameMode)
                {
                    // Stops at the current mode; if that mode is not in GameModeOrder, every
                    // listed mode's levels are counted.
                    break;
                }

                string[] levelList = LevelDataManager.Instance.GetLevelList(gameModesArray[i]);

                // A mode with no level list adds nothing.
                if (levelList != null)
                {
                    levelsPassed += levelList.Length;
                }
            }

            // Only the lowercase "level" text is removed; if the rest does not parse as an int,
            // the full level name is kept.
            string levelString = GameSettings.Instance.levelSettings.LevelName.Replace("level", string.Empty);

            int levelNumber;
            if (int.TryParse(levelString, out levelNumber))
            {
                // For example, earlier modes with 20 and 15 levels and LevelName "level7" give
                // levelsPassed 35 and Level "42".
                levelString = (levelsPassed + levelNumber).ToString();
            }
            else
            {
                levelString = GameSettings.Instance.levelSettings.LevelName;
            }

            levelData = new Dictionary<string, string>
            {
                { gameModeMenuName, GameSettings.Instance.levelSettings.GameMode.ToString() },
                { "GameDifficulty", GameSettings.Instance.levelSettings.GameDifficulty.ToString() },
                { "Vehicle", GameSettings.Instance.levelSettings.VehicleType.ToString() },
                { "Level", levelString },
                { "GameMode_Level", GameSettings.Instance.levelSettings.GameMode.ToString() + "_" + GameSettings.Instance.levelSettings.LevelName }
            };

            // These subscribe to the new GameManager instance, so the per-game handlers follow
            // whichever instance was just initialised.
            GameManager.Instance.GameStarted += HandleGameStarted;
            GameManager.Instance.GameFinished += HandleGameFinished;
            GameManager.Instance.GameRestart += HandleGameRestart;
            GameManager.Instance.LevelLoaded += HandleLevelLoaded;

            GameStateRecorder.Instance.StateChanged += HandleRecorderStateChanged;
        }

        /// Handles Rewinding level
        void HandleRecorderStateChanged(GameStateRecorder.RecorderState recordingState)
        {
            // Rewinds are counted only while a level record exists.
            if (GameStateRecorder.RecorderState.Rewinding == recordingState && currentLevelData != null)
            {
                currentLevelData.rewindCounter++;
            }
        }

        void HandleLevelLoaded()
        {
            if (currentLevelData != null)
            {
                Debug.Log("Curr lvl Data = " + currentLevelData.levelName + ", " + currentLevelData.gameMode);
                
                //adxf - Level_Start
                UnityCallSDK.Instance.SendAnAd(ADsID.GameXF);

                // The same level name in the same mode means a restart, so the counters carry
                // over. A different level means the previous one, unless finished, was left
                // unfinished; it is logged under its own index.
                if (GameSettings.Instance.levelSettings.LevelName == currentLevelData.levelName &&
                    GameSettings.Instance.levelSettings.GameMode == currentLevelData.gameMode)
                {
                    // it was restart of same lvl
                    return;
                }
                else if (!currentLevelData.wasFinished)
                {
                    // game was interrupted, open other lvl
                    LogEvent(ActivityEvent.TRIES_SKIPPED_LEVEL + "_" + (currentLevelData.levelIndex + 1), new Dictionary<string, string>
                    {
                        { "triesCount", (currentLevelData.restartCounter + 1).ToString() }
                    });

                    //"LvlXX" event fail progress in level
                    LogLevelFailProgress(currentLevelData.levelIndex);
                }
            }

            // A new record starts with zero counters. When the previous level was left for another
            // one, its tries count above is restartCounter + 1, while the scene-load path logs
            // restartCounter as it stands.
            currentLevelData = new CurrentLevelData();
            currentLevelData.levelName = GameSettings.Instance.levelSettings.LevelName;
            currentLevelData.gameMode = GameSettings.Instance.levelSettings.GameMode;
            currentLevelData.levelIndex = GameManager.Instance.LevelIndex;
            // A level that already has stars starts as finished, so its tries, rewinds and skips
            // are never logged.
            currentLevelData.wasFinished = GameManager.Instance.CurrentScoreData.StarCount > 0;
        }

        /// Handles game resetting event
        void HandleGameRestart()
        {
            // Each restart is logged with levelData, also as an end-screen retry when EndGameMenu
            // is current, and counted as one more try for the level record.
            LogEvent(ActivityEvent.RESTARTED, levelData);
            EndScreenActivityWithLevel(ActivityEvent.END_SCREEN_RETRY_LEVEL);

            if (currentLevelData != null)
            {
                currentLevelData.restartCounter++;
            }
        }

        /// Handle game start event
        void HandleGameStarted()
        {
            LogEvent(ActivityEvent.STARTED, levelData);
        }

        /// Handle game finish event
        void HandleGameFinished()
        {
            // A failed result logs CRASHED plus the quarter of the route reached; any other result
            // logs FINISHED.
            if (GameManager.Instance.GameResult == GameResult.Failed)
            {
                LogEvent(ActivityEvent.CRASHED, levelData);
                // level fail event
                LogLevelFailProgress(GameManager.Instance.LevelIndex);
            }
            else
            {
                LogEvent(ActivityEvent.FINISHED, levelData);
            }

            // Tries and rewinds are logged only for the first success of a level that had no stars
            // when loaded.
            if (currentLevelData != null && !currentLevelData.wasFinished && GameManager.Instance.GameResult == GameResult.Successful)
            {
                // lvl success event
                LogEvent(ActivityEvent.TRIES_FINISHED_LEVEL + "_" + (GameManager.Instance.LevelIndex + 1), new Dictionary<string, string>
                {
                    { "triesCount", currentLevelData.restartCounter.ToString() }
                });

                // rewinds count
                LogEvent(ActivityEvent.REWINDS_USED_LEVEL + "_" + (GameManager.Instance.LevelIndex + 1), new Dictionary<string, string>
                {
                    { "rewindCount", currentLevelData.rewindCounter.ToString() }
                });

                // Marking the record finished stops later finishes from logging again and keeps
                // scene loads and level changes from logging the level as skipped.
                currentLevelData.wasFinished = true;
            }
        }

        void LogLevelFailProgress(int levelIndex)
        {
            // Nothing is logged without a WaypointManager or with zero waypoints, which also keeps
            // the division from being by zero.
            if (WaypointManager.Instance != null && WaypointManager.Instance.Count > 0)
            {
                // Progress is the active waypoint index over the waypoint count; with 8 waypoints
                // and index 3 it is 0.375, the second quarter, logged as
                // FAILED_IN_SECOND_QUARTER_LEVEL_N with N = levelIndex + 1. Exactly 0.25 still
                // counts as the first quarter.
                float progress = (float)WaypointManager.Instance.ActiveWaypointIndex / WaypointManager.Instance.Count;

                ActivityEvent activityEvent;

                if (progress <= 0.25f)
                {
                    activityEvent = ActivityEvent.FAILED_IN_FIRST_QUARTER_LEVEL;
                }
                else if (progress <= 0.5f)
                {
                    activityEvent = ActivityEvent.FAILED_IN_SECOND_QUARTER_LEVEL;
                }
                else if (progress <= 0.75f)
                {
                    activityEvent = ActivityEvent.FAILED_IN_THIRD_QUARTER_LEVEL;
                }
                else
                {
                    activityEvent = ActivityEvent.FAILED_IN_FOURTH_QUARTER_LEVEL;
                }

                LogEvent(activityEvent + "_" + (levelIndex + 1));
            }
        }

        #endregion

        #region Internal structures/enumerators

        /// <summary>
        /// Tracked activity events.
        /// </summary>
        public enum ActivityEvent
        {
            /// <summary>
            /// Member names are logged as-is through ToString, so renaming a member changes the
            /// event name that is sent.
            /// </summary>
            STARTED,
            RESTARTED,
            CRASHED,
            FINISHED,
            RESTART_GAME_MODE_OPENED,
            VIDEO_AD_UNLOCK,
            VIDEO_AD_CRASH,
            VIDEO_AD_SKIP_LEVEL,
            VIDEO_AD_REQUESTED,
            VIDEO_AD_SUCCESS,
            VIDEO_AD_FAIL,
            VIDEO_AD_CANCEL,
            STORE_POPUP_OPENED,
            PURCHASE_STARTED,
            PURCHASE_FINISHED,
            MORE_GAMES,
            VIDEO_AD_CONTINUE,
            PLAY_BUTTON, //play to mode select
            UNLOCK_FOR_FREE_LEVEL,
            MAIN_MENU_OPTIONS,

            MAIN_MENU_SHARE,
            END_SCREEN_SHARE_LEVEL,

            MAIN_MENU_STORE,
            END_SCREEN_STORE_LEVEL,

            MAIN_MENU_RATE_ME,
            END_SCREEN_RATE_ME_LEVEL,

            END_SCREEN_RETRY_LEVEL,
            END_SCREEN_NEXT_LEVEL,

            BACK_TO_MAIN_MENU_SUCCESS_LEVEL,
            BACK_TO_MAIN_MENU_FAIL_LEVEL,

            END_SCREEN_MORE_GAMES_LEVEL,
            PLAY_BUTTON_FIRST_LAUNCH,

            TRIES_FINISHED_LEVEL,
            TRIES_SKIPPED_LEVEL,
            REWINDS_USED_LEVEL,

            FAILED_IN_FIRST_QUARTER_LEVEL,
            FAILED_IN_SECOND_QUARTER_LEVEL,
            FAILED_IN_THIRD_QUARTER_LEVEL,
            FAILED_IN_FOURTH_QUARTER_LEVEL
        }

        public class CurrentLevelData
        {
            public string levelName;
            /// <summary>
            /// gameMode defaults to (GameMode)(-1) rather than the enum's zero value;
            /// HandleLevelLoaded always sets it right after creation.
            /// </summary>
            public GameMode gameMode = (GameMode)(-1);
            public int levelIndex;
            public bool wasFinished;
            public int restartCounter;
            public int rewindCounter;
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// The overloads turn an ActivityEvent into its member name and forward it to
        /// PluginManager.LogEvent, with or without a parameter dictionary.
        /// </summary>
        void LogEvent(ActivityEvent activityEvent)
        {
            LogEvent(activityEvent.ToString());
        }

        void LogEvent(string activityEventName)
        {
            PluginManager.LogEvent(activityEventName);
        }

        void LogEvent(ActivityEvent activityEvent, Dictionary<string, string> parameters)
        {
            LogEvent(activityEvent.ToString(), parameters);
        }

        void LogEvent(string activityEventName, Dictionary<string, string> parameters)
        {
            PluginManager.LogEvent(activityEventName, parameters);
        }
        #endregion
    }
}
