/*
 * A button command that adds currencyCount to the store's currency through StoreManager, after the
 * base press handling.
 */
using IAP;
using UnityEngine;
using UnityEngine.UI;

public class AddCurrencyCommand : ButtonCommand
{
	public int currencyCount = 1;

	protected override void Awake()
	{
		base.Awake();
	}

	protected override void HandlePressed(Button button)
	{
		base.HandlePressed(button);
		StoreManager.Instance.SetCurrencyCount(StoreManager.Instance.CurrencyCount + this.currencyCount);
	}
}
