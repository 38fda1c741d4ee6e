/*
 * Stores the choices for the next level: mode, difficulty, vehicle, level name and kind of play.
 * Only the GameMode property raises an event, and it passes listeners the new mode.
 */
using ParkingGame.Gameplay;
using System;

namespace Settings
{
	public class LevelSettings
	{
		private GameMode gameMode;

		public event Action<GameMode> GameModeChanged;

		private void OnGameModeChanged(GameMode value)
		{
			if (GameModeChanged != null)
			{
				GameModeChanged(value);
			}
		}

		public GameMode GameMode
		{
			get
			{
				return gameMode;
			}
			set
			{
				// Assigning the mode that is already set raises no event, so listeners hear only
				// real changes.
				if (gameMode != value)
				{
					gameMode = value;
					OnGameModeChanged(value);
				}
			}
		}

		public GameDifficulty GameDifficulty { get; set; }

		public VehicleType VehicleType { get; set; }

		public string LevelName { get; set; } = "level1";

		public GameplayType GameplayType { get; set; }
	}
}
