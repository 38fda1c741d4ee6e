/*
 * Lazily created singleton that loads the GameConfig text asset from Resources on the first Config
 * access and caches the parsed result; if the asset is missing, Resources.Load returns null and
 * the .text access throws.
 */
using UnityEngine;

namespace ParkingGame.GameConfiguration
{
	public class GameConfigDataManager
	{
		private static GameConfigDataManager instance;

		private GameConfig config;

		public static GameConfigDataManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new GameConfigDataManager();
				}
				return instance;
			}
		}

		public GameConfig Config
		{
			get
			{
				if (config == null)
				{
					config = new GameConfig(Resources.Load<TextAsset>("GameConfig").text);
				}
				return config;
			}
		}
	}
}
