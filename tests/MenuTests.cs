/*
 * Exercises the menu components by building their objects by hand, calling Play, then tapping
 * buttons or calling methods. The tests assert on GuiManager's static totals and on which objects
 * are active. Covered areas are coin rewards, the hard-coin shop, settings switches, stories,
 * control choice, version notes, links, the object finder and cheats. Tests that call Restart
 * build the same components again under the returned root, to check that state from one run is
 * read back in the next. The helper methods build layouts that several tests reuse.
 */
using System;
using System.Collections.Generic;
using RGSK;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// Puts a one-hour ClockManager next to the reward; the pop-up and its children start inactive.
	/// The parent of the time label is used by the test as the timer's visibility switch.
	/// </summary>
	FreeCoinsReward FreeCoins(GameObject root)
	{
		GameObject g = Make("FreeCoins", root);
		g.AddComponent<ClockManager>().hours = 1;
		FreeCoinsReward f = g.AddComponent<FreeCoinsReward>();
		f.buttonVideoReward = Add<Button>("Video", g);
		f.coinsVideoText = Add<Text>("VideoCoins", g);
		f.buttonFreeReward = Add<Button>("Free", g);
		f.coinsFreeText = Add<Text>("FreeCoinsLabel", g);
		f.timeText = RowLabel("Time", g);
		f.getCoinsPopUp = Make("PopUp", g, false);
		f.buttonVideoRewardPopUp = Add<Button>("PopUpVideo", f.getCoinsPopUp);
		f.coinsGetText = Add<Text>("Got", f.getCoinsPopUp);
		f.msgText = Add<Text>("Msg", f.getCoinsPopUp);
		return f;
	}

	[Fact]
	public void FreeCoinsClaimWaitsAnHourAndVideoPays()
	{
		FreeCoinsReward free = FreeCoins(scene);
		GameObject timer = free.timeText.transform.parent.gameObject;
		Play();
		// The first free claim pays 50 and opens the pop-up. It also schedules "freeCoins" 3605
		// seconds ahead, one hour plus five seconds.
		Tap(free.buttonFreeReward);
		Assert.Equal(50, GuiManager.coins);
		Assert.True(free.getCoinsPopUp.activeSelf);
		Assert.Equal("50 COINS", free.coinsGetText.text);
		Assert.Equal("Come back in an hour to get more coins or watch a video", free.msgText.text);
		Assert.Equal(3605, NotificationsManager.scheduled["freeCoins"]);
		// One frame later the countdown reads 59:5x, and a second tap during the countdown pays
		// nothing.
		Host.Frame();
		Assert.StartsWith("59:5", free.timeText.text);
		Tap(free.buttonFreeReward);
		Assert.Equal(50, GuiManager.coins);

		// After Restart the running clock is read back, so the timer row shows until EndClock ends
		// it. The notification entry is then removed and a free claim pays another 50.
		GameObject menu = Restart();
		free = FreeCoins(menu);
		timer = free.timeText.transform.parent.gameObject;
		menu.SetActive(true);
		Assert.True(timer.activeSelf);
		EndClock(free.GetComponent<ClockManager>());
		Host.Frame();
		Assert.False(timer.activeSelf);
		Assert.False(NotificationsManager.scheduled.ContainsKey("freeCoins"));
		Tap(free.buttonFreeReward);
		Assert.Equal(100, GuiManager.coins);

		// A video claim pays 200, taking the total from 100 to 300.
		Tap(free.buttonVideoReward);
		Assert.Equal(300, GuiManager.coins);
		Assert.Equal("200 COINS", free.coinsGetText.text);

		// The total must end at 500: 200 above 300, the amount the MoreCoins video pays in its own
		// test.
		MoreCoins more = Add<MoreCoins>("MoreCoins", menu);
		Adman.instance.closeEarly = true;
		Tap(free.buttonVideoReward);
		Adman.instance.closeEarly = false;
		more.ButtonVideoReward();
		Assert.Equal(500, GuiManager.coins);
	}

	[Fact]
	public void ShopBuysHardCoinsWithCoins()
	{
		// The item trades 300 coins for 10 hard coins. With 200 coins the price is red, and a tap
		// opens the coins panel without spending.
		PopUpManager popUps = PopUps();
		GameObject g = Make("Item");
		g.AddComponent<Button>();
		ClassicItemShopSetter item = g.AddComponent<ClassicItemShopSetter>();
		item.amount = 10;
		item.price = 300;
		item.amountLab = Add<Text>("Amount", g);
		item.priceLab = Add<Text>("Price", g);
		item.iconImg = Add<Image>("Icon", g);
		GuiManager.coins = 200;
		Play();
		Assert.Equal("+10", item.amountLab.text);
		Assert.Equal(Color.red, item.priceLab.color);
		Tap(item);
		Assert.True(popUps.coinsPanel.activeSelf);
		Assert.Equal(200, GuiManager.coins);

		// Raising coins to 500 turns the price white with no further call; a tap leaves 200 coins
		// and 10 hard coins.
		GuiManager.coins = 500;
		Assert.Equal(Color.white, item.priceLab.color);
		Tap(item);
		Assert.Equal((200, 10), (GuiManager.coins, GuiManager.hardCoins));
	}

	[Fact]
	public void MoreCoinsAndGasPayOnlyForTheirOwnVideo()
	{
		MoreCoins coins = Add<MoreCoins>("MoreCoins");
		MoreGas gas = Add<MoreGas>("MoreGas");
		GuiManager.gasAmount = 2;
		Play();
		// Each video pays only its own reward and hides only its own object: coins +200, or gas
		// from 2 to 10.
		coins.ButtonVideoReward();
		Assert.Equal((200, 2), (GuiManager.coins, GuiManager.gasAmount));
		Assert.Equal((false, true), (coins.gameObject.activeSelf, gas.gameObject.activeSelf));

		coins.gameObject.SetActive(true);
		gas.ButtonVideoReward();
		Assert.Equal((200, 10), (GuiManager.coins, GuiManager.gasAmount));
		Assert.False(gas.gameObject.activeSelf);
	}

	[Fact]
	public void CoinsPanelsOpenOnCall()
	{
		CoinsPanels panels = Add<CoinsPanels>("Panels");
		panels.coinsPopUp = Make("Coins", null, false);
		panels.hardCoinsPopUp = Make("HardCoins", null, false);
		Play();
		// The static calls reach the panels built here without any reference being passed.
		CoinsPanels.ShowCoins();
		Assert.True(panels.coinsPopUp.activeSelf);
		Assert.False(panels.hardCoinsPopUp.activeSelf);
		CoinsPanels.ShowHardCoins();
		Assert.True(panels.hardCoinsPopUp.activeSelf);
	}

	[Fact]
	public void SpeedBoostByVideoReachesTheRaceCar()
	{
		GameObject g = Make("SpeedBoost");
		StatRewardSetter b = g.AddComponent<StatRewardSetter>();
		b.stat = UpgradeManager.stats.SPEED;
		b.label = Add<Text>("Label", g);
		b.icon = Add<Image>("Icon", g);
		b.button = Add<Button>("Button", g);
		b.rewardPanel = Make("Reward", null, false);
		b.rewardLabel = Add<Text>("RewardLabel", b.rewardPanel);
		b.rewardIcon = Add<Image>("RewardIcon", b.rewardPanel);
		// The selected car's levels feed the race stats asserted at the end of the test.
		ItemInfo basic = Item("basic");
		basic.SelectItem();
		basic.brakesLevel = 2;
		basic.accelLevel = 1;
		Play();
		int shown = Adman.instance.shown;
		Tap(b.button);
		Assert.Equal(shown + 1, Adman.instance.shown);
		Assert.True(b.rewardPanel.activeSelf);
		Assert.Equal("SPEED", b.rewardLabel.text);
		Assert.Equal("Speed", b.rewardIcon.sprite.name);

		// In the next run the video speed boost and the saved levels reach a car with top speed
		// 100. It ends with top speed 250, brake force 2350 and boost 400.
		GameObject race = Restart();
		Car_Controller car = Add<Car_Controller>("Car", race);
		car.topSpeed = 100;
		car.gameObject.AddComponent<StatsSetter>();
		EndGameSetter end = Add<EndGameSetter>("End", race);
		race.SetActive(true);
		Host.Frame();
		end.ApplyStats();
		Assert.Equal((250f, 2350f, 400f), (car.topSpeed, car.brakeForce, car.boost));
	}

	/// <summary>
	/// Returns the button and fills a field through out, so one call sets both fields of a switch.
	/// </summary>
	Image Switch(SettingsSetter settings, string name, out Text label)
	{
		Image button = Add<Image>(name, settings.gameObject);
		button.gameObject.AddComponent<Button>();
		label = Add<Text>(name + "Label", button.gameObject);
		return button;
	}

	[Fact]
	public void SettingsFlipAndMuteToMatch()
	{
		SettingsSetter s = Add<SettingsSetter>("Settings");
		s.musicButton = Switch(s, "Music", out s.musicText);
		s.sFxButton = Switch(s, "SFx", out s.sFxText);
		s.steerHandlerButton = Switch(s, "Steer", out s.steerHandlerText);
		AudioSource music = Add<AudioSource>("MusicSource");
		music.gameObject.AddComponent<AudioSetter>();
		AudioSource sfx = Add<AudioSource>("SFxSource");
		sfx.gameObject.AddComponent<AudioSetter>().audioType = AudioSetter.AudioTypes.SFx;
		SettingsManager m = Add<SettingsManager>("Manager");
		m.musicToggle = Add<Toggle>("MusicToggle");
		m.fxToggle = Add<Toggle>("FxToggle");
		// Music starts on and sound effects off, so the switches read On, Off, On and only the SFx
		// source is muted.
		SettingsManager.fx = false;
		Play();
		Assert.Equal("On ButtonGood Off ButtonBad On ButtonGood", Look(s));
		Assert.Equal((true, false), (m.musicToggle.isOn, m.fxToggle.isOn));
		Assert.Equal((false, true), (music.mute, sfx.mute));

		// Each tap flips its switch and the matching source mute. Steering off also clears
		// WaypointSeeker.isEnabled.
		Tap(s.musicButton);
		Tap(s.sFxButton);
		Tap(s.steerHandlerButton);
		Assert.Equal("Off ButtonBad On ButtonGood Off ButtonBad", Look(s));
		Assert.Equal((true, false), (music.mute, sfx.mute));
		Assert.False(WaypointSeeker.isEnabled);

		// A change made through SettingsManager also updates the SettingsSetter labels.
		m.musicToggle.isOn = true;
		m.ChangeMusic();
		Assert.True(SettingsManager.music);
		Assert.False(music.mute);
		Assert.Equal("On ButtonGood On ButtonGood Off ButtonBad", Look(s));
	}

	/// <summary>
	/// Joins each switch's text and sprite name in music, SFx, steering order, so one string can be
	/// compared.
	/// </summary>
	static string Look(SettingsSetter s)
	{
		return string.Join(" ", s.musicText.text, s.musicButton.sprite.name, s.sFxText.text, s.sFxButton.sprite.name, s.steerHandlerText.text, s.steerHandlerButton.sprite.name);
	}

	/// <summary>
	/// The panel and its label both start inactive; the Sentences component carries the phrase id
	/// that fills the label.
	/// </summary>
	StoryManager.Story Story(string id, int translationId, int idPhrase)
	{
		GameObject panel = Make(id, null, false);
		Text label = Add<Text>("Label", panel, false);
		label.gameObject.AddComponent<Sentences>().idPhrase = idPhrase;
		return new StoryManager.Story { id = id, panel = panel, labelText = label, translationId = translationId };
	}

	[Fact]
	public void StoriesShowOnceWithTheirSentences()
	{
		Add<SentencesReader>("Sentences");
		StoryManager stories = Add<StoryManager>("Stories");
		StoryManager.Story garage = Story("garage", 40, 0);
		StoryManager.Story season = Story("season", 0, 41);
		stories.stories = new List<StoryManager.Story> { garage, season };
		// The queued story is hidden at 0.4 s and shown by 0.6 s with its sentence text, and the
		// queue is emptied.
		StoryManager.idToShow = "garage";
		Play();
		Host.Run(0.4f);
		Assert.False(garage.panel.activeSelf);
		Host.Run(0.2f);
		Assert.True(garage.panel.activeSelf);
		Assert.Equal("This is your garage. Pick a car and make it faster.", garage.labelText.text);
		Assert.Empty(StoryManager.idToShow);

		// Queuing "garage" again and re-enabling the manager does not show it a second time.
		garage.panel.SetActive(false);
		stories.gameObject.SetActive(false);
		StoryManager.idToShow = "garage";
		stories.gameObject.SetActive(true);
		Host.Run(0.6f);
		Assert.False(garage.panel.activeSelf);

		// A direct ShowStory call shows "season" and leaves the queued id as it was.
		StoryManager.idToShow = "season2";
		stories.ShowStory("season");
		Host.Run(0.6f);
		Assert.True(season.panel.activeSelf);
		Assert.Equal("Win the season's stages to earn stars and coins.", season.labelText.text);
		Assert.Equal("season2", StoryManager.idToShow);
	}

	ControlSelection Controls(string name)
	{
		ControlSelection c = Add<ControlSelection>(name);
		GameObject g = c.gameObject;
		c.tilt = Make("Tilt", g);
		c.touch = Make("Touch", g);
		c.normal = Make("Normal", g);
		c.tiltBtn = Add<Image>("TiltBtn", g).gameObject;
		c.touchBtn = Add<Image>("TouchBtn", g).gameObject;
		c.normalBtn = Add<Image>("NormalBtn", g).gameObject;
		c.red = new Sprite { name = "r" };
		c.blue = new Sprite { name = "b" };
		return c;
	}

	/// <summary>
	/// Gives the three button sprite names, or "-" where none is set, followed by Shown for the
	/// three panels. For example, "brb010" has only the touch button red.
	/// </summary>
	static string Look(ControlSelection c)
	{
		return string.Concat(Array.ConvertAll(new[] { c.tiltBtn, c.touchBtn, c.normalBtn }, b => b.GetComponent<Image>().sprite?.name ?? "-")) + Shown(c.tilt, c.touch, c.normal);
	}

	[Fact]
	public void ControlChoiceIsSavedAndRestored()
	{
		ControlSelection c = Controls("Controls");
		CheckControlPopUp popUp = Add<CheckControlPopUp>("ControlPopUp");
		Play();
		// Touch is the starting choice. Tilt and Normal each mark one button red and show one
		// panel, and each logs a ControlType event, with Normal logged as Joystick.
		Assert.Equal("brb010", Look(c));
		c.Tilt();
		Assert.Equal("rbb100", Look(c));
		c.Normal();
		Assert.Equal("bbr001", Look(c));
		Assert.Equal(new[] { "ControlType/Tilt//-1", "ControlType/Joystick//-1" }, AnalyticsManager.instance.events);
		popUp.Close();
		Assert.False(popUp.gameObject.activeSelf);

		// A later selection starts on the saved Normal choice, and the closed control pop-up stays
		// hidden.
		ControlSelection next = Controls("NextControls");
		CheckControlPopUp nextPopUp = Add<CheckControlPopUp>("NextControlPopUp");
		Host.Frame();
		Assert.Equal("bbr001", Look(next));
		Assert.False(nextPopUp.gameObject.activeSelf);

		// An object named "Race Panel" shows the saved panel but sets no button sprites and logs
		// no event.
		int sent = AnalyticsManager.instance.events.Count;
		ControlSelection race = Controls("Race Panel");
		Host.Frame();
		Assert.Equal("---001", Look(race));
		Assert.Equal(sent, AnalyticsManager.instance.events.Count);
	}

	/// <summary>
	/// Waits 2.1 seconds, past the delay before version notes appear.
	/// </summary>
	static void Reopen(Component menu)
	{
		menu.gameObject.SetActive(false);
		menu.gameObject.SetActive(true);
		Host.Run(2.1f);
	}

	[Fact]
	public void VersionNotesShowOnceAVersion()
	{
		Application.version = "1.0";
		OnEnableShowVersion v = Add<OnEnableShowVersion>("Version");
		v.versionNotes = Make("Notes", null, false);
		v.versionTitle = Add<Text>("Title", v.versionNotes);
		Play();
		// Notes appear between 1.9 and 2.1 seconds after Play. Reopening on the same version keeps
		// them hidden, and a new version shows them again with its title.
		Host.Run(1.9f);
		Assert.False(v.versionNotes.activeSelf);
		Host.Run(0.2f);
		Assert.True(v.versionNotes.activeSelf);
		Assert.Equal("Version 1.0 News", v.versionTitle.text);

		v.versionNotes.SetActive(false);
		Reopen(v);
		Assert.False(v.versionNotes.activeSelf);

		Application.version = "1.1";
		Reopen(v);
		Application.version = "1.0";
		Assert.True(v.versionNotes.activeSelf);
		Assert.Equal("Version 1.1 News", v.versionTitle.text);
	}

	[Fact]
	public void LinkButtonOpensItsUrl()
	{
		GameObject link = Make("Privacy");
		link.AddComponent<Button>();
		link.AddComponent<GoToURL>().url = "https://example.com/privacy";
		Play();
		Tap(link.transform);
		Assert.Equal("https://example.com/privacy", Application.openedURL);
	}

	[Fact]
	public void FinderFindsEnabledObjectsById()
	{
		GoFound shown = Add<GoFound>("Shown");
		shown.id = "shown";
		Add<GoFound>("Hidden", null, false).id = "hidden";
		Play();
		// Only an active GoFound with a matching id is found; unknown ids and inactive objects
		// give null.
		Assert.Same(shown.gameObject, GoFinder.Search("shown"));
		Assert.Null(GoFinder.Search("unknown"));
		Assert.Null(GoFinder.Search("hidden"));
	}

	[Fact]
	public void CheatsGrantCoins()
	{
		HackTool hack = Add<HackTool>("Hack");
		hack.coins = 100;
		hack.hardCoins = 5;
		Play();
		// Setting hack grants the configured 100 coins and 5 hard coins within two frames.
		// SuperCheto then adds 10000 in one frame.
		hack.hack = true;
		Host.Frame();
		Host.Frame();
		Assert.Equal((100, 5), (GuiManager.coins, GuiManager.hardCoins));

		Add<SuperCheto>("Cheto");
		Host.Frame();
		Assert.Equal(10100, GuiManager.coins);
	}
}
