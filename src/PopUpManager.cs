/*
 * Lets any code open the coins, hard coins or gas panel through static delegates, which point at
 * this instance's handlers only while it is enabled.
 */
using UnityEngine;

public class PopUpManager : MonoBehaviour
{
	public delegate void Delegator();
	public GameObject coinsPanel;
	public GameObject hardCoinsPanel;
	public GameObject gasPanel;
	/// <summary>
	/// Null while no manager is enabled, so callers need a null check before invoking.
	/// </summary>
	public static Delegator OpenCoins;
	public static Delegator OpenHardCoins;
	public static Delegator OpenGas;
	
	void OnEnable ()
	{
		OpenCoins += ShowCoins;
		OpenHardCoins += ShowHardCoins;
		OpenGas += ShowGas;
	}

	void OnDisable ()
	{
		OpenCoins -= ShowCoins;
		OpenHardCoins -= ShowHardCoins;
		OpenGas -= ShowGas;
	}

	void ShowCoins ()
	{
		coinsPanel.SetActive(true);
	}
	void ShowHardCoins ()
	{
		hardCoinsPanel.SetActive(true);
	}
	void ShowGas ()
	{
		gasPanel.SetActive(true);
	}
}
