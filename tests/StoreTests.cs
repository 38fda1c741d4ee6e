/*
 * Checks currency, rewind, purchase and end-of-level reward behaviour through StoreManager,
 * PlayerPrefs and scene objects. Win resets the game, loads a level with a seeded best star count,
 * records each reward report into the shared said list, then plays and finishes once and returns
 * the balance. Tests run one at a time, so said is not shared concurrently.
 */
using System.Collections.Generic;
using IAP;
using ParkingGame.Gameplay;
using ParkingGame.Scoring;
using Settings;
using UnityEngine;
using Xunit;

public class StoreTests
{
	private static readonly List<string> said = new List<string>();

	private static int Win(int saved, int stars, GameResult result = GameResult.Successful, GameMode mode = GameMode.Kids, string level = "level1")
	{
		Play.Fresh(null);
		GameSettings.Instance.levelSettings.GameMode = mode;
		GameSettings.Instance.levelSettings.LevelName = level;
		UnitySceneManager.LoadScene("Game");
		Play.Frames(1);
		// The seeded best score means only stars beyond it are paid. For example, Win(1, 3) pays
		// for two new stars: 50 plus 25 for reaching three, giving 75.
		LevelScoreDataManager.Instance.SaveScore(mode, GameDifficulty.Normal, VehicleType.Car, GameManager.Instance.LevelIndex, saved);
		said.Clear();
		// Set after said is cleared, so said holds only this round's reports: the amount and
		// whether the level was already maxed.
		Scenes.Get<AddCurrencyRewardAtEndOfGame>("Reward").CurrencyRewardCalculated = (a, max) => said.Add(a + " " + max);
		GameManager.Instance.StartGame();
		GameManager.Instance.FinishGame(result, stars);
		return StoreManager.Instance.CurrencyCount;
	}

	private static bool Shown(string name)
	{
		return Scenes.Named[name].activeSelf;
	}

	[Fact]
	public void AddCoinsClickAddsItsCountToABalanceThatOutlivesASceneLoad()
	{
		Play.Fresh("menu");
		Scenes.Click("AddCoins");
		Scenes.Click("AddCoins");
		// Two clicks give 100, so each adds 50; at -30, the third click leaves 70 after the
		// reload.
		Assert.Equal(100, StoreManager.Instance.CurrencyCount);
		Scenes.Get<AddCurrencyCommand>("AddCoins").currencyCount = -30;
		Scenes.Click("AddCoins");
		UnitySceneManager.LoadScene("menu");
		Assert.Equal(70, StoreManager.Instance.CurrencyCount);
	}

	[Fact]
	public void AddRewindAddsTheRemoteItemCountOrOne()
	{
		foreach (string count in new[] { "3", null, "x" })
		{
			Play.Fresh(null);
			if (count != null)
			{
				PluginManager.RemoteParameters["VIDEO_AD_ITEM_COUNT_REWIND"] = count;
			}
			UnitySceneManager.LoadScene("menu");
			Scenes.Click("AddRewind");
			Scenes.Click("AddRewind");
			// "3" gives 3 per click, so 6; no parameter or the unparsable "x" gives 1 per click,
			// so 2.
			Assert.Equal(count == "3" ? 6 : 2, PlayerPrefs.GetInt("rewind", 0));
		}
	}

	[Fact]
	public void BuyItemRecordsAndRaisesSuccessOnlyWhenPaid()
	{
		List<string> raised = new List<string>();
		System.Action<string> started = id => raised.Add("start " + id), kit = id => raised.Add("kit " + id), success = id => raised.Add("paid " + id);
		StoreManager store = StoreManager.Instance;
		store.InAppPurchuaseStarted += started;
		store.InAppPurchuaseStoreKitStarted += kit;
		store.InAppPurchuaseSuccess += success;
		Play.Fresh("menu");
		store.BuyItem(IAPItemID.iap_no_ads);
		Assert.Equal(new[] { "start iap_no_ads", "kit iap_no_ads" }, raised);
		Assert.False(store.ItemRealPurchuaseCheck("iap_no_ads", false));
		Billing.AnswersPaid = true;
		store.BuyItem(IAPItemID.iap_no_ads);
		UnitySceneManager.LoadScene("menu");
		// The instance is taken before Play.Fresh and outlives it, so handlers are removed to keep
		// later purchases out of this list.
		store.InAppPurchuaseStarted -= started;
		store.InAppPurchuaseStoreKitStarted -= kit;
		store.InAppPurchuaseSuccess -= success;
		// Index 4 follows the unpaid start and kit pair and the paid start and kit pair.
		Assert.Equal("paid iap_no_ads", raised[4]);
		Assert.True(store.ItemRealPurchuaseCheck("iap_no_ads", false));
	}

	[Fact]
	public void SuccessfulWinPaysAQuarterOfTheRewardPerNewStarPlusOneForThree()
	{
		// Three new stars pay 75 plus 25 for three stars, giving 100.
		Assert.Equal(100, Win(0, 3));
		Assert.Equal(new[] { "100 False" }, said);
		Assert.False(Shown("NotEarnedGoldYet"));
		Assert.True(Shown("DoubleReward"));
		Assert.Equal(75, Win(1, 3));
		Assert.Equal(50, Win(0, 2));
		Assert.True(Shown("NotEarnedGoldYet"));
	}

	[Fact]
	public void NothingIsPaidForAFailAMaxedLevelOrALevelWithoutReward()
	{
		Assert.Equal(0, Win(0, 3, GameResult.Failed));
		Assert.Equal(new[] { "0 False" }, said);
		Assert.False(Shown("DoubleReward"));
		// Three stars already saved pay nothing and are reported as maxed.
		Assert.Equal(0, Win(3, 3));
		Assert.Equal(new[] { "0 True" }, said);
		Assert.False(Shown("NotEarnedGoldYet"));
		Assert.Equal(0, Win(0, 3, GameResult.Successful, GameMode.Fun, "level2"));
		Assert.Empty(said);
		Assert.False(Shown("NotEarnedGoldYet"));
	}

	[Fact]
	public void DoubleRewardPaysAgainOnlyOnceTheVideoIsWatched()
	{
		Win(0, 2);
		// A watched video pays the 50 again and reports the doubled 100.
		Scenes.Click("DoubleReward");
		Assert.Equal(100, StoreManager.Instance.CurrencyCount);
		Assert.Equal(new[] { "50 False", "100 False" }, said);
		Assert.False(Shown("DoubleReward"));
		Win(0, 2);
		// A cancelled video leaves the balance at 50 and adds no report.
		PluginManager.VideoOutcome = PluginManager.VideoResult.Cancelled;
		Scenes.Click("DoubleReward");
		Assert.Equal(50, StoreManager.Instance.CurrencyCount);
		Assert.Single(said);
	}
}
