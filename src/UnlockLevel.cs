/*
 * Unlocks level LevelID in the score data for the mode, difficulty and vehicle currently chosen in
 * GameSettings, using the first UnlockLevel found in the scene.
 */
using ParkingGame.Scoring;
using Settings;
using UnityEngine;

public class UnlockLevel : MonoBehaviour
{
	public string menuName;

	public int LevelID;

	private static UnlockLevel instance;

	public static UnlockLevel Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (UnityEngine.Object.FindObjectOfType(typeof(UnlockLevel)) as UnlockLevel);
			}
			return instance;
		}
	}

	public void Unlock()
	{
		LevelScoreDataManager.Instance.UnlockLevel(GameSettings.Instance.levelSettings.GameMode, GameSettings.Instance.levelSettings.GameDifficulty, GameSettings.Instance.levelSettings.VehicleType, LevelID);
	}
}
