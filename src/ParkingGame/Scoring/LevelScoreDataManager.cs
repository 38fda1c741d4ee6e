/*
 * Keeps per-level star counts and unlock flags in PlayerPrefs behind a lazily created singleton.
 * Keys join a prefix, mode, difficulty, vehicle and level index with underscores, for example
 * score_Kids_Normal_Car_0. LoadModeScores returns one entry per configured level, SaveScore can
 * only raise a stored count, and UnlockLevel sets a flag and raises LevelUnlocked.
 */
using System;
using System.Collections.Generic;
using ParkingGame.Gameplay;
using ParkingGame.Levels;
using UnityEngine;

namespace ParkingGame.Scoring
{
	public class LevelScoreDataManager
	{
		private static LevelScoreDataManager instance;

		public static LevelScoreDataManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new LevelScoreDataManager();
				}
				return instance;
			}
		}

		public event Action<GameMode, GameDifficulty, VehicleType, int> LevelUnlocked;

		private void OnLevelUnlocked(GameMode mode, GameDifficulty difficulty, VehicleType vehicle, int levelIndex)
		{
			if (LevelUnlocked != null)
			{
				LevelUnlocked(mode, difficulty, vehicle, levelIndex);
			}
		}

		public List<ScoreData> LoadModeScores(GameMode mode, GameDifficulty difficulty, VehicleType vehicle)
		{
			List<ScoreData> scores = new List<ScoreData>();
			string[] levels = LevelDataManager.Instance.GetLevelList(mode);
			// A mode missing from the config yields an empty list rather than null.
			if (levels != null)
			{
				for (int i = 0; i < levels.Length; i++)
				{
					ScoreData score = new ScoreData();
					// Levels never scored read as zero stars.
					score.StarCount = PlayerPrefs.GetInt(Key("score", mode, difficulty, vehicle, i), 0);
					scores.Add(score);
				}
			}
			return scores;
		}

		public void SaveScore(GameMode mode, GameDifficulty difficulty, VehicleType vehicle, int levelIndex, int stars)
		{
			string key = Key("score", mode, difficulty, vehicle, levelIndex);
			// For example, stored 2 and new 3 saves 3, while new 1 keeps 2; zero or a negative
			// count never saves.
			if (stars > PlayerPrefs.GetInt(key, 0))
			{
				PlayerPrefs.SetInt(key, stars);
			}
		}

		public void UnlockLevel(GameMode mode, GameDifficulty difficulty, VehicleType vehicle, int levelIndex)
		{
			// Stored as 1; the event fires on every call, whether or not the level was already
			// unlocked.
			PlayerPrefs.SetInt(Key("unlocked", mode, difficulty, vehicle, levelIndex), 1);
			OnLevelUnlocked(mode, difficulty, vehicle, levelIndex);
		}

		private static string Key(string prefix, GameMode mode, GameDifficulty difficulty, VehicleType vehicle, int levelIndex)
		{
			return prefix + "_" + mode + "_" + difficulty + "_" + vehicle + "_" + levelIndex;
		}
	}
}
