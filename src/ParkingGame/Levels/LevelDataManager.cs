/*
 * Lazily created singleton that returns GameConfig's level list for a mode, in config order, or
 * null when the config has no line for that mode.
 */
using ParkingGame.GameConfiguration;
using ParkingGame.Gameplay;

namespace ParkingGame.Levels
{
	public class LevelDataManager
	{
		private static LevelDataManager instance;

		public static LevelDataManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new LevelDataManager();
				}
				return instance;
			}
		}

		public string[] GetLevelList(GameMode mode)
		{
			return GameConfigDataManager.Instance.Config.GetLevels(mode);
		}
	}
}
