/*
 * Checks that the label and bar components follow GuiManager's static coin, gas and experience
 * values. Each test builds Text or Image objects, attaches a setter and calls Play. It then
 * changes a static value and asserts the label or fill with no further call, so the setters react
 * to the change themselves. Coin gains first show on a separate "+ n" label while the total
 * catches up over time.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LabelTests : GameTest
{
	[Fact]
	public void CoinsLabelsShowTheGainThenTheTotal()
	{
		Text coins = Add<Text>("Coins");
		CoinsSetter coinsSetter = coins.gameObject.AddComponent<CoinsSetter>();
		coinsSetter.extraCoins = Add<Text>("ExtraCoins", null, false);
		Text hardCoins = Add<Text>("HardCoins");
		HardCoinsSetter hardSetter = hardCoins.gameObject.AddComponent<HardCoinsSetter>();
		hardSetter.extraCoins = Add<Text>("ExtraHardCoins", null, false);
		GuiManager.coins = 40;
		Play();
		Assert.Equal("40", coins.text);

		// The gain label shows "+ 60" at once, but the total stays at 40 until 0.5 seconds pass
		// and then reads 100.
		GuiManager.coins += 60;
		GuiManager.hardCoins += 3;
		Assert.Equal("+ 60", coinsSetter.extraCoins.text);
		Assert.True(coinsSetter.extraCoins.gameObject.activeSelf);
		Assert.Equal("+ 3", hardSetter.extraCoins.text);
		Assert.Equal("40", coins.text);
		Host.Run(0.5f);
		Assert.Equal("100", coins.text);
		Assert.Equal("3", hardCoins.text);
	}

	[Fact]
	public void GasLabelAndBarFollowTheTank()
	{
		Text gas = Add<Text>("Gas");
		gas.gameObject.AddComponent<GasSetter>();
		Image bar = Add<Image>("GasBar");
		bar.gameObject.AddComponent<GasBarSetter>();
		Play();
		Assert.Equal("10/10", gas.text);

		GuiManager.gasAmount -= 4;
		Assert.Equal("6/10", gas.text);
		// 6 left of 10 gives a fill of 0.6, compared to three decimal places.
		Assert.Equal(0.6f, bar.fillAmount, 3);
	}

	[Fact]
	public void ExperienceLevelsUpAndRefreshesLevelLabels()
	{
		Text level = Add<Text>("Level");
		level.gameObject.AddComponent<PlayerLevelSetter>();
		Text px = Add<Text>("Px");
		px.gameObject.AddComponent<PlayerPxSetter>();
		Image bar = Add<Image>("PxBar");
		bar.gameObject.AddComponent<PlayerPxBarSetter>();
		Play();
		Assert.Equal("1", level.text);
		Assert.Equal("0/60", px.text);

		// 250 points clear the 60 needed at level 1 and the level-2 step, leaving 47 of 241 at
		// level 3. The bar fill is therefore 47/241.
		GuiManager.playerPx += 250;
		Assert.Equal("3", level.text);
		Assert.Equal("47/241", px.text);
		Assert.Equal(47f / 241f, bar.fillAmount, 3);
	}
}
