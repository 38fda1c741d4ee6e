/*
 * Pays coins for new stars earned on a level that has a reward configured. At game start it
 * records the star count already saved for the level. At game end it compares the final star
 * count, credits the difference, toggles the not-yet-earned hint and the double-reward button, and
 * raises CurrencyRewardCalculated with the amount and whether the level was already maxed. The
 * double button pays the same reward again and reports twice the amount.
 */
using IAP;
using ParkingGame.Gameplay;
using ParkingGame.GameConfiguration;
using ParkingGame.Levels;
using ParkingGame.Scoring;
using Settings;
using System;
using UnityEngine;

public class AddCurrencyRewardAtEndOfGame : MonoBehaviour
{
	private int startStarCount;

	private int endStarCount;

	private int rewardValue;

	/// <summary>
	/// Boxed config value that CalculateRewardValue unboxes with an int cast, so the config must
	/// store a boxed int or that cast throws.
	/// </summary>
	private object levelReward;

	private GameMode gameMode;

	private GameDifficulty gameDifficulty;

	private VehicleType vehicleType;

	private string levelName;

	public GameObject notEarnedGoldYetObject;

	public GameObject doubleRewardButton;

	private ConditionalButton doubleRewardConditionalButton;

	private static AddCurrencyRewardAtEndOfGame instance;

	/// <summary>
	/// Looked up in the scene on first use and cached after that.
	/// </summary>
	public static AddCurrencyRewardAtEndOfGame Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (UnityEngine.Object.FindObjectOfType(typeof(AddCurrencyRewardAtEndOfGame)) as AddCurrencyRewardAtEndOfGame);
			}
			return instance;
		}
		private set
		{
			instance = value;
		}
	}

	public Action<int, bool> CurrencyRewardCalculated;

	private void Awake()
	{
		// GameManager.Instance must already exist when this component awakes.
		GameManager.Instance.GameStarted += HandleGameStarted;
		GameManager.Instance.GameFinished += HandleGameFinished;
		if (doubleRewardButton != null)
		{
			doubleRewardConditionalButton = doubleRewardButton.GetComponent<ConditionalButton>();
			if (doubleRewardConditionalButton != null)
			{
				doubleRewardConditionalButton.ButtonUp += HandleVideoWatched;
			}
		}
	}

	private void OnDestroy()
	{
		if (GameManager.Instance)
		{
			GameManager.Instance.GameFinished -= HandleGameFinished;
			GameManager.Instance.GameStarted -= HandleGameStarted;
		}
		if (doubleRewardConditionalButton != null)
		{
			doubleRewardConditionalButton.ButtonUp -= HandleVideoWatched;
		}
	}

	private void GetLevelParams()
	{
		gameMode = GameSettings.Instance.levelSettings.GameMode;
		gameDifficulty = GameSettings.Instance.levelSettings.GameDifficulty;
		vehicleType = GameSettings.Instance.levelSettings.VehicleType;
		levelName = GameSettings.Instance.levelSettings.LevelName;
	}

	private void HandleGameStarted()
	{
		GetLevelParams();
		// The level pays coins only when the config has a "reward" parameter for this mode and
		// level; levelReward stays null otherwise, and HandleGameFinished then does nothing.
		if (GameConfigDataManager.Instance.Config.TryGetCustomParameter(gameMode, levelName, "reward", out levelReward))
		{
			if (notEarnedGoldYetObject != null)
			{
				notEarnedGoldYetObject.SetActive(false);
			}
			// Without a level list the level counts as already at 3 stars, so no reward is paid.
			string[] levelList = LevelDataManager.Instance.GetLevelList(gameMode);
			if (levelList == null)
			{
				startStarCount = 3;
				return;
			}
			// Scores are indexed in level-list order; if the level name is not found,
			// startStarCount keeps its previous value.
			var scores = LevelScoreDataManager.Instance.LoadModeScores(gameMode, gameDifficulty, vehicleType);
			for (int i = 0; i < levelList.Length; i++)
			{
				if (levelList[i] == levelName)
				{
					startStarCount = scores[i].StarCount;
					break;
				}
			}
		}
	}

	private void HandleGameFinished()
	{
		if (levelReward != null)
		{
			// This call also sets endStarCount, which the hint check below reads, so it must run
			// first.
			int reward = CalculateRewardValue();
			if (reward > 0)
			{
				StoreManager.Instance.SetCurrencyCount(StoreManager.Instance.CurrencyCount + reward);
			}
			// The hint shows only when the level is below 3 stars both before and after this run.
			if (endStarCount < 3 && startStarCount < 3 && notEarnedGoldYetObject != null)
			{
				notEarnedGoldYetObject.SetActive(true);
			}
			if (doubleRewardButton != null)
			{
				doubleRewardButton.SetActive(reward > 0 && VideoAdRequest.IsVideoAdAvailable(VideoAdRequest.VideoAdVariant.CURRENCY_REWARD_DOUBLE));
			}
			// alreadyMax is true when the level had 3 stars before this run.
			if (startStarCount < 3)
			{
				OnCurrencyRewardCalculated(reward, false);
			}
			else
			{
				OnCurrencyRewardCalculated(reward, true);
			}
		}
	}

	/// <summary>
	/// Recomputes the reward from the unchanged start count and pays it a second time, so the
	/// reported amount of twice the reward matches the total paid.
	/// </summary>
	private void HandleVideoWatched(Button button)
	{
		if (doubleRewardButton != null)
		{
			doubleRewardButton.SetActive(false);
		}
		int reward = CalculateRewardValue();
		if (reward > 0)
		{
			StoreManager.Instance.SetCurrencyCount(StoreManager.Instance.CurrencyCount + reward);
			OnCurrencyRewardCalculated(2 * reward, false);
		}
	}

	/// <summary>
	/// Each new star is worth a quarter of levelReward, and reaching 3 stars adds one more quarter;
	/// only a passed game with more stars than before pays. Example with reward 100: going from 1
	/// to 3 stars gives 50 + 25 = 75, and going from 0 to 3 gives 75 + 25 = 100.
	/// </summary>
	private int CalculateRewardValue()
	{
		endStarCount = GameManager.Instance.Score.StarCount;
		if (GameManager.Instance.GameResult == GameResult.Passed && endStarCount - startStarCount > 0 && startStarCount < 3)
		{
			int reward = (int)((int)levelReward * ((endStarCount - startStarCount) * 0.25f));
			if (endStarCount == 3)
			{
				reward += (int)((int)levelReward * 0.25f);
			}
			return reward;
		}
		return 0;
	}

	private void OnCurrencyRewardCalculated(int amount, bool alreadyMax)
	{
		if (this.CurrencyRewardCalculated != null)
		{
			this.CurrencyRewardCalculated(amount, alreadyMax);
		}
	}
}
