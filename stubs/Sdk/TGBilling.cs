// Stand-in for the maker's SDK billing service: no store answers here, so nothing is ever purchased; the virtual currency is kept in PlayerPrefs.
using System;
using UnityEngine;

public class TGBilling
{
	// A new player starts with a full tank (the game counts 10 units as full).
	public const int StartAmount = 10;

	public Action onReceivedInApps;
	public Action<string> onPurchasedInApp;

	public virtual bool IsPurchased(string item) => false;

	public virtual void StartItemPurchase(string item) => Debug.Log("Billing: no store here, purchase of " + item + " refused");

	public virtual void RestorePurchases() => Debug.Log("Billing: no store here, nothing to restore");

	public virtual float GetCurrencyAmount(string currency) => PlayerPrefs.GetInt(Key(currency), StartAmount);

	public virtual void AddCurrencyAmount(string currency, float amount)
	{
		PlayerPrefs.SetInt(Key(currency), (int)GetCurrencyAmount(currency) + Mathf.RoundToInt(amount));
		PlayerPrefs.Save();
	}

	public virtual bool ExpendCurrencyAmount(string currency, float amount)
	{
		if (GetCurrencyAmount(currency) < amount)
		{
			Debug.Log("Billing: not enough " + currency + " to spend " + amount);
			return false;
		}
		AddCurrencyAmount(currency, -amount);
		return true;
	}

	static string Key(string currency) => "currency_" + currency;
}
