/*
 * Exposes two static delegates that any code can invoke to open the coins or hard-coins pop-up.
 * Each enabled instance adds its own handlers, so when several are enabled every one of them opens
 * its panel. Disabling an instance removes its handlers.
 */
using UnityEngine;

public class CoinsPanels : MonoBehaviour
{
	public delegate void DelegatorHandler();

	public GameObject coinsPopUp;

	public GameObject hardCoinsPopUp;

	public static CoinsPanels.DelegatorHandler ShowCoins;

	public static CoinsPanels.DelegatorHandler ShowHardCoins;

	private void OnEnable()
	{
		CoinsPanels.ShowCoins += new CoinsPanels.DelegatorHandler(this.CoinsPanel);
		CoinsPanels.ShowHardCoins += new CoinsPanels.DelegatorHandler(this.HardCoinsPanel);
	}

	private void OnDisable()
	{
		CoinsPanels.ShowCoins -= new CoinsPanels.DelegatorHandler(this.CoinsPanel);
		CoinsPanels.ShowHardCoins -= new CoinsPanels.DelegatorHandler(this.HardCoinsPanel);
	}

	private void CoinsPanel()
	{
		this.coinsPopUp.SetActive(true);
	}

	private void HardCoinsPanel()
	{
		this.hardCoinsPopUp.SetActive(true);
	}
}
