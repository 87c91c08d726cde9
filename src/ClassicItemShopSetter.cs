/*
 * A shop button that trades coins for hard coins. It shows the amount, price and icon, and turns
 * the price red when GuiManager.coins is below it. The display refreshes on enable and on every
 * OnChangeCoins event, and a purchase without enough coins opens the coins pop-up instead.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ClassicItemShopSetter : MonoBehaviour
{
	[Header("Item Setup")]
	public int amount;

	public int price;

	public Sprite icon;

	[Header("UI References")]
	public Text amountLab;

	public Text priceLab;

	public Image iconImg;

	private void Start()
	{
		base.GetComponent<Button>().onClick.AddListener(new UnityEngine.Events.UnityAction(this.BuyAction));
	}

	private void OnEnable()
	{
		this.SetSkin();
		GuiManager.OnChangeCoins += new GuiManager.EventHandler(this.SetSkin);
	}

	private void OnDisable()
	{
		GuiManager.OnChangeCoins -= new GuiManager.EventHandler(this.SetSkin);
	}

	private void SetSkin()
	{
		this.amountLab.text = "+" + this.amount;
		this.priceLab.text = this.price.ToString();
		this.priceLab.color = ((GuiManager.coins >= this.price) ? Color.white : Color.red);
		this.iconImg.sprite = this.icon;
	}

	private void BuyAction()
	{
		if (GuiManager.coins < this.price)
		{
			PopUpManager.OpenCoins();
			return;
		}
		// For example, with price 100 and amount 5, coins drop by 100 and hard coins rise by 5.
		GuiManager.coins -= this.price;
		GuiManager.hardCoins += this.amount;
	}
}
