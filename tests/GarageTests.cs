/*
 * Builds the garage screen by hand under a scene root, wired the way the scene would wire it, and
 * checks how browsing, unlocking and upgrading cars show on its labels, bars and rows. BuildGarage
 * creates one car object for each GuiManager item under the car selection. It keeps the selection,
 * garage, clock, pop-ups and message label in fields, and each test drives them through taps,
 * selection.Left/Right and host frames. The garage has to be built before Play() or before its
 * root is activated, because activation runs Awake and OnEnable and the next frame runs Start.
 * Tests set item state and coin counts on GuiManager before building, and Restart rebuilds on a
 * new root without touching the save folder.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GarageTests : GameTest
{
	/// <summary>
	/// BuildGarage sets these fields again on each call, so after Restart they point at the objects
	/// under the new root.
	/// </summary>
	CarSelection selection;
	GarageSetter garage;
	ClockManager clock;
	PopUpManager popUps;
	Text msg;

	/// <summary>
	/// With no root, Make and Add parent everything under the test's scene. The unlock options and
	/// the three upgrade rows sit under their own parent objects, so the scripts can show or hide a
	/// whole group.
	/// </summary>
	void BuildGarage(GameObject root = null)
	{
		Add<SentencesReader>("Sentences", root);
		popUps = PopUps();
		MsgManager msgManager = Add<MsgManager>("Msg", root);
		msgManager.msgPanel = Make("MsgPanel", root, false);
		msg = msgManager.msgText = Add<Text>("MsgText", msgManager.msgPanel);
		clock = Add<ClockManager>("Upgrades", root);
		// UpgradeManager shares the object named "Upgrades" with the clock, and EndClock builds
		// its save key from that name ("clockEnd_Upgrades").
		UpgradeManager upgrades = clock.gameObject.AddComponent<UpgradeManager>();
		selection = Add<CarSelection>("Cars", root);
		// The car order follows GuiManager.items. The tests below expect it to be rookie, basic,
		// pro, which makes three cars and matches the three balls.
		selection.cars = GuiManager.items.ConvertAll(item =>
		{
			VideoPurchase car = Add<VideoPurchase>(item.key, selection.gameObject);
			car.id = item.id;
			return car.gameObject;
		});
		selection.balls = AddMany<Image>("Ball", 3, root);
		selection.selectButton = Add<Button>("Select", root);
		selection.selectButton.onClick.AddListener(selection.Select);
		garage = Add<GarageSetter>("Garage", root);
		garage.clock = clock;
		garage.carName = Add<Text>("Name", root);
		garage.carIndex = Add<Text>("Index", root);
		GameObject unlock = Make("Unlock", root);
		garage.unlockCoins = Add<Button>("Coins", unlock);
		garage.unlockHardCoins = Add<Button>("HardCoins", unlock);
		garage.unlockVideo = Add<Button>("Video", unlock);
		garage.unlockVideoPurchase = Add<Button>("VideoPurchase", unlock);
		garage.unlockInAppPurchase = Make("InApp", unlock);
		garage.priceInCoins = Add<Text>("CoinsPrice", unlock);
		garage.priceInHardCoins = Add<Text>("HardCoinsPrice", unlock);
		garage.priceInVideos = Add<Text>("VideosPrice", unlock);
		garage.upgradeButtons = new List<Button>();
		garage.upgradeTexts = new List<Text>();
		garage.timeTexts = new List<Text>();
		garage.priceTexts = new List<Text>();
		garage.priceIcons = new List<Image>();
		for (int i = 0; i < 3; i++)
		{
			// Each upgrade button gets its own row object, so Shown(row) reads the row's
			// visibility rather than the button's own active flag.
			Button button = Add<Button>("Upgrade", Make("UpgradeRow" + i, root));
			button.gameObject.AddComponent<Image>();
			garage.upgradeButtons.Add(button);
			garage.upgradeTexts.Add(Add<Text>("Label", button.gameObject));
			garage.timeTexts.Add(RowLabel("Time" + i, root));
			garage.priceTexts.Add(RowLabel("Price" + i, root));
			// The price icon is placed on the price label's row, so hiding that row also hides the
			// icon.
			garage.priceIcons.Add(Add<Image>("Icon", garage.priceTexts[i].transform.parent.gameObject));
		}
		garage.barStatsBase = AddMany<Image>("Base", 3, root);
		garage.barStatsUpgrade = AddMany<Image>("Upgraded", 3, root);
		garage.barStatsLimit = AddMany<Slider>("Limit", 3, root);
		GameObject popUp = garage.upgradePopUp = Make("UpgradePopUp", root, false);
		garage.upgradeName = Add<Text>("Name", popUp);
		garage.upgradeDescription = Add<Text>("Description", popUp);
		garage.upgradeIcon = Add<Image>("Icon", popUp);
		garage.upgradeType = Add<Text>("Type", popUp);
		garage.upgradeValue = Add<Text>("Value", popUp);
		garage.upgradeExtraValue = Add<Text>("Extra", popUp);
		garage.upgradeTime = Add<Text>("Time", popUp);
		garage.upgradePrice = Add<Text>("Price", popUp);
		garage.upgradeButton = Add<Button>("Start", popUp);
		// UnityEvent calls its listeners in the order they were added, so StartUpgrade runs before
		// SetSkin on each tap.
		garage.upgradeButton.onClick.AddListener(upgrades.StartUpgrade);
		garage.upgradeButton.onClick.AddListener(garage.SetSkin);
	}

	/// <summary>
	/// A ball counts as the current car when its green channel is above 0.5. On the first car this
	/// reads "o..".
	/// </summary>
	string Dots()
	{
		return string.Concat(selection.balls.ConvertAll(b => b.color.g > 0.5f ? "o" : "."));
	}

	List<string> Rows()
	{
		return garage.upgradeTexts.ConvertAll(t => t.text);
	}

	/// <summary>
	/// Unlike the inherited Shown(params GameObject[]), this reads the active flag of the
	/// component's parent row, not of the component's own object.
	/// </summary>
	static bool Shown(Component row)
	{
		return row.transform.parent.gameObject.activeSelf;
	}

	/// <summary>
	/// Every mask starts hidden and the main panel shown. The quick race object gets a Button
	/// before its QuickRaceSetter, so the setter's GetComponent&lt;Button&gt; finds one.
	/// </summary>
	TutorialManager Tutorial(GameObject root)
	{
		TutorialManager t = Add<TutorialManager>("Tutorial", root);
		t.maskQuickRace = Make("Mask", root, false);
		t.maskGarage = Make("Mask", root, false);
		t.maskBuyCar = Make("Mask", root, false);
		t.maskBack = Make("Mask", root, false);
		t.maskSeason = Make("Mask", root, false);
		t.mainPanel = Make("Main", root);
		t.garagePanel = Make("Garage", root, false);
		t.basicCarPrice = Add<Text>("Price", root);
		t.basicCar = Item("basic");
		t.proCar = Item("pro");
		GameObject quickRace = Make("QuickRace", root);
		quickRace.AddComponent<Button>();
		t.quickRace = quickRace.AddComponent<QuickRaceSetter>();
		t.quickRace.poleRewardPanel = Make("Pole", root, false);
		return t;
	}

	/// <summary>
	/// Digits run quick race, garage, buy car, back, season. For example, "01100" means only the
	/// garage and buy-car masks are shown.
	/// </summary>
	static string Masks(TutorialManager t)
	{
		return Shown(t.maskQuickRace, t.maskGarage, t.maskBuyCar, t.maskBack, t.maskSeason);
	}

	[Fact]
	public void TutorialStepsThroughItsMasks()
	{
		// On the first run only the quick race mask is shown, and the quick race unlocks and
		// selects the pro car.
		TutorialManager t = Tutorial(scene);
		Play();
		Assert.Equal("10000", Masks(t));
		t.PlayQuickRace();
		Assert.Equal((true, true), (Item("pro").unlocked, Item("pro").selected));
		Assert.True(t.quickRace.poleRewardPanel.activeSelf);

		// Two hard coins are set before the relaunch. The later 7 means the tutorial's garage step
		// adds 5, and buying the basic car for its price of 5 then leaves 2.
		GuiManager.hardCoins = 2;
		GameObject menu = Restart();
		t = Tutorial(menu);
		BuildGarage(t.garagePanel);
		garage.unlockHardCoins.onClick.AddListener(t.BuyCar);
		menu.SetActive(true);
		Host.Frame();
		Assert.Equal(TutorialManager.states.garage, TutorialManager.currentState);
		Assert.Equal("01100", Masks(t));
		Assert.Equal(7, GuiManager.hardCoins);
		t.OpenGarage();
		// The garage panel is still hidden after 0.7 s and shown after 0.8 s, so it opens
		// somewhere between those two times after OpenGarage.
		Host.Run(0.7f);
		Assert.False(t.garagePanel.activeSelf);
		Host.Run(0.1f);
		Assert.True(t.garagePanel.activeSelf);
		Assert.Equal((true, false), (Item("basic").selected, Item("pro").unlocked));
		Assert.Equal("5", t.basicCarPrice.text);

		Tap(garage.unlockHardCoins);
		Assert.True(Item("basic").unlocked);
		Assert.Equal(2, GuiManager.hardCoins);
		// After the purchase only the back and season masks remain, and PlaySeason completes the
		// tutorial and hides all five.
		Assert.Equal("00011", Masks(t));
		t.PlaySeason();
		Assert.Equal(TutorialManager.states.completed, TutorialManager.currentState);
		Assert.Equal("00000", Masks(t));
	}

	[Fact]
	public void BrowsingMovesTheDotAndOnlyAnUnlockedCarCanBeSelected()
	{
		BuildGarage();
		Play();
		Assert.Equal("o..", Dots());
		Assert.True(selection.selectButton.gameObject.activeSelf);

		// The select button hides while a locked car is shown.
		selection.Right();
		Assert.Equal(".o.", Dots());
		Assert.True(selection.cars[1].activeSelf);
		Assert.False(selection.cars[0].activeSelf);
		Assert.False(selection.selectButton.gameObject.activeSelf);
		// Three Rights from the first of three cars end on the last one ("..o"), so Right does not
		// wrap past the end.
		selection.Right();
		selection.Right();
		Assert.Equal("..o", Dots());

		Item("basic").unlocked = true;
		// Left goes back to the basic car, which the test has just unlocked, so the select button
		// shows again and tapping it moves the selection off the rookie car.
		selection.Left();
		Assert.True(selection.selectButton.gameObject.activeSelf);
		Tap(selection.selectButton);
		Assert.Same(Item("basic"), GuiManager.GetSelectedItem());
		Assert.False(Item("rookie").selected);
	}

	[Fact]
	public void GarageShowsTheCarWithStatsAndUnlockOptionsOrUpgradeRows()
	{
		// At speed level 1 the rookie car's bars read base 150, upgraded 200 and limit 425, each
		// as a fraction of 600.
		Item("rookie").speedLevel = 1;
		BuildGarage();
		Play();
		Assert.Equal("Rookie", garage.carName.text);
		Assert.Equal("1/3", garage.carIndex.text);
		Assert.Equal(150f / 600, garage.barStatsBase[0].fillAmount, 3);
		Assert.Equal(200f / 600, garage.barStatsUpgrade[0].fillAmount, 3);
		Assert.Equal(425f / 600, garage.barStatsLimit[0].value, 3);
		Assert.Equal(120f / 600, garage.barStatsBase[1].fillAmount, 3);
		Assert.False(Shown(garage.unlockCoins));
		Assert.True(Shown(garage.upgradeButtons[2]));
		Assert.Equal(new[] { "UPGRADE", "UPGRADE", "UPGRADE" }, Rows());
		Assert.False(Shown(garage.timeTexts[0]));

		// The locked basic car hides the upgrade rows and offers coins (500) and hard coins (5),
		// but no video or in-app purchase.
		selection.Right();
		Assert.Equal("Basic", garage.carName.text);
		Assert.Equal("2/3", garage.carIndex.text);
		Assert.Equal(170f / 600, garage.barStatsBase[0].fillAmount, 3);
		Assert.True(Shown(garage.unlockCoins));
		Assert.False(Shown(garage.upgradeButtons[0]));
		Assert.True(garage.unlockCoins.gameObject.activeSelf);
		Assert.True(garage.unlockHardCoins.gameObject.activeSelf);
		Assert.False(garage.unlockVideo.gameObject.activeSelf);
		Assert.False(garage.unlockInAppPurchase.activeSelf);
		Assert.Equal("500", garage.priceInCoins.text);
		Assert.Equal("5", garage.priceInHardCoins.text);

		// The pro car can only be unlocked with videos, and none have been watched yet ("0/3").
		selection.Right();
		Assert.False(garage.unlockCoins.gameObject.activeSelf);
		Assert.True(garage.unlockVideo.gameObject.activeSelf);
		Assert.True(garage.unlockVideoPurchase.gameObject.activeSelf);
		Assert.Equal("0/3", garage.priceInVideos.text);
	}

	[Fact]
	public void CoinsOrHardCoinsUnlockTheCarAndTooFewOpenTheirPopUps()
	{
		// Each balance is one short of the basic car's prices of 500 and 5, so both taps open
		// their pop-ups and spend nothing.
		GuiManager.coins = 499;
		GuiManager.hardCoins = 4;
		BuildGarage();
		Play();
		selection.Right();
		Tap(garage.unlockCoins);
		Tap(garage.unlockHardCoins);
		Assert.True(popUps.coinsPanel.activeSelf);
		Assert.True(popUps.hardCoinsPanel.activeSelf);
		Assert.Equal(499, GuiManager.coins);
		Assert.Equal(4, GuiManager.hardCoins);
		Assert.False(Item("basic").unlocked);

		GuiManager.hardCoins = 5;
		Tap(garage.unlockHardCoins);
		Assert.Equal(0, GuiManager.hardCoins);
		Assert.True(Item("basic").unlocked);
		Assert.Equal(new[] { "firstcar" }, GameServicesManager.instance.achievements);
		// The rows are checked only after 0.5 s of run time has passed following the purchase.
		Host.Run(0.5f);
		Assert.False(Shown(garage.unlockCoins));
		Assert.True(Shown(garage.upgradeButtons[0]));

		// The car is relocked and the change announced so the garage shows the unlock options
		// again, this time for the coins path.
		Item("basic").unlocked = false;
		CarSelection.NotifyChangeCar();
		GuiManager.coins = 500;
		Tap(garage.unlockCoins);
		Assert.Equal(0, GuiManager.coins);
		Assert.True(Item("basic").unlocked);
	}

	// The unlock ad pays out, ads asked for by other screens do not.
	[Fact]
	public void OneRewardedVideoUnlocksTheCarButOtherScreensAdsDoNot()
	{
		BuildGarage();
		MoreCoins moreCoins = Add<MoreCoins>("MoreCoins");
		Play();
		selection.Right();
		selection.Right();
		// The counter is read before the MoreCoins ad, so the +2 covers that ad and the unlock ad.
		int shown = Adman.instance.shown;
		moreCoins.ButtonVideoReward();
		Assert.Equal(200, GuiManager.coins);
		Assert.False(Item("pro").unlocked);
		Assert.Equal("0/3", garage.priceInVideos.text);

		Tap(garage.unlockVideo);
		Assert.Equal(shown + 2, Adman.instance.shown);
		Assert.True(Item("pro").unlocked);
		Assert.Equal(new[] { "firstcar" }, GameServicesManager.instance.achievements);
	}

	[Fact]
	public void AVideoPurchaseCountsEachVideoThenUnlocksTheCar()
	{
		BuildGarage();
		Play();
		selection.Right();
		selection.Right();
		// Each tap counts one watched video toward the 3 needed. The third tap unlocks the car,
		// which shows the select button and hides the unlock options.
		Tap(garage.unlockVideoPurchase);
		Assert.Equal("1/3", garage.priceInVideos.text);
		Tap(garage.unlockVideoPurchase);
		Assert.Equal("2/3", garage.priceInVideos.text);
		Assert.False(Item("pro").unlocked);

		Tap(garage.unlockVideoPurchase);
		Assert.True(Item("pro").unlocked);
		Assert.False(Shown(garage.unlockCoins));
		Assert.True(selection.selectButton.gameObject.activeSelf);
	}

	[Fact]
	public void AnUpgradeNeedsCoinsAndLevelThenCountsDownAndCompletes()
	{
		Item("rookie").speedLevel = 1;
		// 99 coins is one short of the upgrade's price of 100, and the player level is checked
		// only once the price can be paid.
		GuiManager.coins = 99;
		BuildGarage();
		Play();
		Tap(garage.upgradeButtons[0]);
		Assert.True(garage.upgradePopUp.activeSelf);
		Assert.Equal("Engine - Lv: 1", garage.upgradeName.text);
		Assert.Equal("SPEED", garage.upgradeType.text);
		Assert.Equal("200", garage.upgradeValue.text);
		Assert.Equal("+45", garage.upgradeExtraValue.text);
		Assert.Equal("00:00:40", garage.upgradeTime.text);
		Assert.Equal("100", garage.upgradePrice.text);

		Tap(garage.upgradeButton);
		Assert.True(popUps.coinsPanel.activeSelf);
		GuiManager.coins = 100;
		Tap(garage.upgradeButton);
		Assert.True(msg.transform.parent.gameObject.activeSelf);
		Assert.Equal("You need player level 2 for this upgrade", msg.text);
		Assert.Equal(100, GuiManager.coins);

		GuiManager.playerLevel = 2;
		// After the upgrade starts, the running row reads "FINISH NOW" and the other two rows are
		// disabled. The pattern allows the clock to have ticked one second before the frame.
		Tap(garage.upgradeButton);
		Host.Frame();
		Assert.Equal(0, GuiManager.coins);
		Assert.Equal(45, NotificationsManager.scheduled["upgrade"]);
		Assert.Equal(new[] { "FINISH NOW", "DISABLED", "DISABLED" }, Rows());
		Assert.True(Shown(garage.timeTexts[0]));
		Assert.Matches("^00:00:(39|40)$", garage.timeTexts[0].text);

		// EndClock saves an end time of now, so the next frame finds the countdown over, raises
		// the level, clears the scheduled notification and restores the rows.
		EndClock(clock);
		Host.Frame();
		Assert.Equal(2, Item("rookie").speedLevel);
		Assert.Equal("Upgrade completed", msg.text);
		Assert.Empty(NotificationsManager.scheduled);
		Assert.Equal(new[] { "UPGRADE", "UPGRADE", "UPGRADE" }, Rows());
		Assert.False(Shown(garage.timeTexts[0]));
	}

	// The finish price counts every second left, 1800 s costing 90.
	[Fact]
	public void TappingTheRunningStatFinishesItWithHardCoins()
	{
		// Level 5 meets the requirement for the upgrade from level 4, 500 coins pay to start it,
		// and 89 hard coins is one short of the finish price.
		Item("rookie").speedLevel = 4;
		GuiManager.playerLevel = 5;
		GuiManager.coins = 500;
		GuiManager.hardCoins = 89;
		BuildGarage();
		Play();
		Tap(garage.upgradeButtons[0]);
		Tap(garage.upgradeButton);
		Host.Frame();
		Assert.Equal("90", garage.priceTexts[0].text);

		Tap(garage.upgradeButtons[0]);
		Assert.True(popUps.hardCoinsPanel.activeSelf);
		Assert.Equal(4, Item("rookie").speedLevel);
		GuiManager.hardCoins = 90;
		Tap(garage.upgradeButtons[0]);
		Assert.Equal(0, GuiManager.hardCoins);
		Assert.Equal(5, Item("rookie").speedLevel);
		Assert.Equal("UPGRADE", garage.upgradeTexts[0].text);
	}

	[Fact]
	public void AnUpgradeRunsOnAfterARestart()
	{
		// 50 coins are enough to start the level 0 upgrade, whose 20 s countdown is saved and
		// still running when the garage is rebuilt on the new root.
		GuiManager.coins = 50;
		BuildGarage();
		Play();
		Tap(garage.upgradeButtons[0]);
		Tap(garage.upgradeButton);

		GameObject root = Restart();
		BuildGarage(root);
		root.SetActive(true);
		Host.Frame();
		Assert.Equal("FINISH NOW", garage.upgradeTexts[0].text);
		Assert.Matches("^00:00:(19|20)$", garage.timeTexts[0].text);

		EndClock(clock);
		Host.Frame();
		Assert.Equal(1, Item("rookie").speedLevel);
		Assert.Equal("UPGRADE", garage.upgradeTexts[0].text);
	}
}
