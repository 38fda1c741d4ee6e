/*
 * Runs one level's life cycle behind a singleton found in the scene. Awake raises the static
 * InstanceInit, and Start calls LoadLevel, which finds the level's index in the configured list
 * for the chosen mode and picks its stored score. StartGame, FinishGame and RestartGame set the
 * flags and GameState and raise their events; a successful finish also saves the star count.
 * RestartGame reloads the level but does not start it, so StartGame must follow.
 */
using System;
using ParkingGame.Levels;
using ParkingGame.Scoring;
using Settings;
using UnityEngine;

namespace ParkingGame.Gameplay
{
	public class GameManager : MonoBehaviour
	{
		private static GameManager instance;

		public static GameManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = (UnityEngine.Object.FindObjectOfType(typeof(GameManager)) as GameManager);
				}
				return instance;
			}
		}

		public static event Action InstanceInit;

		private static void OnInstanceInit()
		{
			if (GameManager.InstanceInit != null)
			{
				GameManager.InstanceInit();
			}
		}

		public event Action LevelLoaded;

		private void OnLevelLoaded()
		{
			if (LevelLoaded != null)
			{
				LevelLoaded();
			}
		}

		public event Action GameStarted;

		private void OnGameStarted()
		{
			if (GameStarted != null)
			{
				GameStarted();
			}
		}

		public event Action GameFinished;

		private void OnGameFinished()
		{
			if (GameFinished != null)
			{
				GameFinished();
			}
		}

		public event Action GameRestart;

		private void OnGameRestart()
		{
			if (GameRestart != null)
			{
				GameRestart();
			}
		}

		public Vehicle Vehicle;

		public ScoreData Score { get; private set; }

		public ScoreData CurrentScoreData { get; private set; }

		public GameResult GameResult { get; private set; }

		/// <summary>
		/// Public setter, because CrashHandling moves the state to CheckingContinue and back to
		/// Playing.
		/// </summary>
		public GameState GameState { get; set; }

		public bool IsLevelLoaded { get; private set; }

		public bool IsGameStarted { get; private set; }

		public int LevelIndex { get; private set; }

		private void Awake()
		{
			OnInstanceInit();
		}

		private void Start()
		{
			LoadLevel();
		}

		public void LoadLevel()
		{
			LevelSettings levelSettings = GameSettings.Instance.levelSettings;
			// For example, a list of level1 and level2 with LevelName level2 gives index 1; an
			// absent name gives -1, and the score lookup below then throws
			// ArgumentOutOfRangeException.
			LevelIndex = Array.IndexOf(LevelDataManager.Instance.GetLevelList(levelSettings.GameMode), levelSettings.LevelName);
			// Stars come from PlayerPrefs for the mode, difficulty and vehicle set in settings.
			CurrentScoreData = LevelScoreDataManager.Instance.LoadModeScores(levelSettings.GameMode, levelSettings.GameDifficulty, levelSettings.VehicleType)[LevelIndex];
			IsLevelLoaded = true;
			OnLevelLoaded();
		}

		public void StartGame()
		{
			IsGameStarted = true;
			GameState = GameState.Playing;
			OnGameStarted();
		}

		public void FinishGame(GameResult result, int starCount)
		{
			// Each finish makes a new ScoreData, and CurrentScoreData, loaded from storage, is
			// left as it was.
			Score = new ScoreData();
			Score.StarCount = starCount;
			GameResult = result;
			GameState = GameState.EndGameScreen;
			IsGameStarted = false;
			// Passed has the same value as Successful, so it saves too; SaveScore keeps the higher
			// of the new and stored stars.
			if (result == GameResult.Successful)
			{
				LevelSettings levelSettings = GameSettings.Instance.levelSettings;
				LevelScoreDataManager.Instance.SaveScore(levelSettings.GameMode, levelSettings.GameDifficulty, levelSettings.VehicleType, LevelIndex, starCount);
			}
			OnGameFinished();
		}

		public void RestartGame()
		{
			OnGameRestart();
			LoadLevel();
		}
	}
}
