/*
 * Tests the season flow from the stage buttons and stage pop-up through gas payment, the pole
 * position reward and scene load, to the payouts at race end. BuildSeason and BuildEndPopUp
 * assemble the season screen and the end pop-up into fields shared within a test. Tests then set
 * static stage state through GuiManager.stages, StageManager and GuiManager, and assert texts,
 * prefs, active objects and the coin, experience and star totals.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SeasonTests : GameTest
{
	/// <summary>
	/// Holds one button per entry of GuiManager.stages in the same order, so buttons[i] belongs to
	/// Stage(i). xUnit makes a new instance for each test, so the list starts empty.
	/// </summary>
	readonly List<LevelSetter> buttons = new List<LevelSetter>();
	SeasonSetter season;
	GameObject gasPopUp;

	static StageInfo Stage(int index)
	{
		return GuiManager.stages[index];
	}

	/// <summary>
	/// Adds one LevelSetter per stage: a name, three stars under a Stars child, and an icon that
	/// carries the Button. The SeasonSetter's pop-up, pole reward panel and loading screen start
	/// inactive; parent lets ReOpenSeason hold the whole screen.
	/// </summary>
	void BuildSeason(GameObject parent = null)
	{
		Add<SentencesReader>("Sentences");
		gasPopUp = PopUps().gasPanel;
		foreach (StageInfo stage in GuiManager.stages)
		{
			LevelSetter button = Add<LevelSetter>(stage.id, parent);
			button.level = stage;
			button.levelName = Add<Text>("Name", button.gameObject);
			button.starsToggle = AddMany<Toggle>("Star", 3, Make("Stars", button.gameObject));
			button.icon = Add<Image>("Icon", button.gameObject);
			button.icon.gameObject.AddComponent<Button>();
			buttons.Add(button);
		}
		season = Add<SeasonSetter>("Season", parent);
		season.popUp = Make("StagePopUp", null, false);
		season.stageName = Add<Text>("StageName", season.popUp);
		season.modeName = Add<Text>("ModeName", season.popUp);
		season.descriptionMode = Add<Text>("Description", season.popUp);
		season.flagIcon = Add<Image>("Flag", season.popUp);
		season.circuitIcon = Add<Image>("Circuit", season.popUp);
		season.starsToggle = AddMany<Toggle>("Star", 3, season.popUp);
		season.targets = AddMany<Text>("Target", 3, season.popUp);
		season.playButton = Add<Button>("Play", season.popUp);
		season.poleRewardPanel = Add<PolePositionReward>("PoleReward", null, false).gameObject;
		season.loading = Make("Loading", null, false);
	}

	/// <summary>
	/// The pop-up, the advice inside it and the duplicate reward panel outside it all start
	/// inactive.
	/// </summary>
	EndGameSetter BuildEndPopUp()
	{
		Add<SentencesReader>("Sentences");
		EndGameSetter end = Add<EndGameSetter>("EndGame");
		end.popUp = Make("EndPopUp", null, false);
		end.background = Add<Image>("Background", end.popUp);
		end.title = Add<Text>("Title", end.popUp);
		end.starsToggle = AddMany<Toggle>("Star", 3, end.popUp);
		end.posText = Add<Text>("Position", end.popUp);
		end.coinsText = Add<Text>("Coins", end.popUp);
		end.xpText = Add<Text>("Experience", end.popUp);
		end.duplicateRewardPanel = Make("DuplicateReward", null, false);
		end.advice = Make("Advice", end.popUp, false);
		return end;
	}

	[Fact]
	public void StageButtonsShowLocksAndStarsAndTheSeasonReopensOnTheLastUnlockedStage()
	{
		// Stage 0 has two stars and stage 1 is unlocked, so stage 2 is locked: its name is "????",
		// its stars row is hidden and its icon is grey.
		Stage(0).starAmount = 2;
		Stage(1).unlocked = true;
		ReOpenSeason.reOpen = true;
		ReOpenSeason reOpen = Add<ReOpenSeason>("ReOpen");
		reOpen.main = Make("Main");
		reOpen.season = Make("SeasonPanel", null, false);
		BuildSeason(reOpen.season);
		reOpen.levels = buttons;
		Play();

		Assert.False(reOpen.main.activeSelf);
		Assert.True(reOpen.season.activeSelf);
		Assert.Equal("Harbor Loop", buttons[0].levelName.text);
		Assert.Equal("**-", Stars(buttons[0].starsToggle));
		Assert.Equal("Desert Run", buttons[1].levelName.text);
		Assert.Equal("????", buttons[2].levelName.text);
		Assert.False(buttons[2].starsToggle[0].transform.parent.gameObject.activeSelf);
		Assert.Equal(Color.grey, buttons[2].icon.color);

		// A locked stage opens nothing; OpenLastLevel opens the pop-up on stage 1, the last
		// unlocked one.
		Tap(buttons[2].icon);
		Assert.False(season.popUp.activeSelf);
		reOpen.OpenLastLevel();
		Assert.True(season.popUp.activeSelf);
		Assert.Equal("Desert Run", season.stageName.text);
		Assert.Equal("MODE LAPKNOCKOUT", season.modeName.text);
		Assert.Equal("DO NOT BE THE LAST TO COMPLETE LAPS", season.descriptionMode.text);
		Assert.Equal("3 POSITION", season.targets[2].text);
	}

	[Fact]
	public void PlayCostsOneGasThenTheStageLoadsWithItsSettings()
	{
		BuildSeason();
		GuiManager.gasAmount = 0;
		Play();
		Tap(buttons[0].icon);
		Assert.Equal("Harbor Loop", season.stageName.text);
		Assert.Equal("COMPLETE THE TRACK", season.descriptionMode.text);
		Assert.Equal("Stage01", season.flagIcon.sprite.name);
		Assert.Equal("1 POSITION", season.targets[0].text);

		// With no gas, play opens the gas panel and skips the pole reward. With 3 gas it takes one
		// and shows the pole reward, and after that closes Track01 loads within 0.5 s with the
		// stage's prefs.
		Tap(season.playButton);
		Assert.True(gasPopUp.activeSelf);
		Assert.False(season.poleRewardPanel.activeSelf);

		GuiManager.gasAmount = 3;
		Tap(season.playButton);
		Assert.Equal(2, GuiManager.gasAmount);
		Assert.True(season.poleRewardPanel.activeSelf);
		season.poleRewardPanel.SetActive(false);
		Assert.True(season.loading.activeSelf);
		Host.Run(0.5f);
		Assert.Equal("Track01", SceneManager.GetActiveScene().name);
		Assert.Same(Stage(0), StageManager.currentStage);
		Assert.Equal("Rookie", PlayerPrefs.GetString("PlayerVehicle"));
		Assert.Equal("Circuit", PlayerPrefs.GetString("RaceType"));
		Assert.Equal("Easy", PlayerPrefs.GetString("AiDifficulty"));
		Assert.Equal(5, PlayerPrefs.GetInt("Opponents"));
		Assert.Equal(2, PlayerPrefs.GetInt("Laps"));
		Assert.Equal("Harbor Loop", PlayerPrefs.GetString("TrackName"));
	}

	[Fact]
	public void PolePositionVideoGrantsPoleAndStartsTheLoad()
	{
		BuildSeason();
		Play();
		Tap(buttons[0].icon);
		Tap(season.playButton);
		// The pole video sets poleReward, closes its panel, starts loading and logs an analytics
		// event.
		season.poleRewardPanel.GetComponent<PolePositionReward>().ShowVideoReward();
		Assert.True(PolePositionReward.poleReward);
		Assert.False(season.poleRewardPanel.activeSelf);
		Assert.True(season.loading.activeSelf);
		Assert.Contains("VideoReward/PolePosition//-1", AnalyticsManager.instance.events);
	}

	[Fact]
	public void QuickRaceLoadsAStageWithTheQuickRaceSettings()
	{
		QuickRaceSetter quickRace = Add<Button>("QuickRace").gameObject.AddComponent<QuickRaceSetter>();
		quickRace.poleRewardPanel = Add<PolePositionReward>("PoleReward", null, false).gameObject;
		quickRace.loading = Make("Loading", null, false);
		Play();
		// After the pole panel closes, Track01 loads with 7 opponents, 1 lap and "Quick Race" as
		// the track name.
		Tap(quickRace);
		Assert.True(quickRace.poleRewardPanel.activeSelf);
		quickRace.poleRewardPanel.SetActive(false);
		Host.Run(0.5f);

		Assert.Equal("Track01", SceneManager.GetActiveScene().name);
		Assert.True(StageManager.isQuickRace);
		Assert.Equal("Circuit", PlayerPrefs.GetString("RaceType"));
		Assert.Equal(7, PlayerPrefs.GetInt("Opponents"));
		Assert.Equal(1, PlayerPrefs.GetInt("Laps"));
		Assert.Equal("Quick Race", PlayerPrefs.GetString("TrackName"));
	}

	[Fact]
	public void QuickRacesAfterTheTutorialReachEveryStage()
	{
		// After the tutorial, 200 quick races must land on every stage at least once.
		TutorialManager.currentState = TutorialManager.states.completed;
		HashSet<StageInfo> picked = new HashSet<StageInfo>();
		for (int i = 0; i < 200; i++)
		{
			StageManager.QuickRace();
			picked.Add(StageManager.currentStage);
		}
		Assert.Equal(GuiManager.stages.Count, picked.Count);
	}

	[Fact]
	public void SeasonRaceEndPaysByStarsUnlocksTheNextStageAndContinues()
	{
		EndGameSetter end = BuildEndPopUp();
		Play();
		StageManager.LevelSetup(Stage(1));
		// The results asserted below belong to second place, so the second EndGame call changes
		// nothing.
		GuiManager.EndGame(2);
		GuiManager.EndGame(1);

		Assert.True(end.popUp.activeSelf);
		Assert.Equal("Great race", end.title.text);
		Assert.Equal("popupGood", end.background.sprite.name);
		Assert.Equal("**-", Stars(end.starsToggle));
		Assert.Equal("POS: 2", end.posText.text);
		// Second place pays 150 coins and 75 experience; 75 passes the 60 of level 1, leaving 15
		// at level 2.
		Assert.Equal("+ 150", end.coinsText.text);
		Assert.Equal("+ 75", end.xpText.text);
		Assert.True(end.advice.activeSelf);
		Assert.Equal(150, GuiManager.coins);
		Assert.Equal(2, GuiManager.playerLevel);
		Assert.Equal(75 - 60, GuiManager.playerPx);
		Assert.Equal(2, Stage(1).starAmount);
		Assert.True(Stage(2).unlocked);
		Assert.True(ReOpenSeason.reOpen);
		Assert.Equal(2, GameServicesManager.instance.scores["stars"]);

		// Continue after a paying race opens the duplicate reward panel.
		end.Continue();
		Assert.True(end.duplicateRewardPanel.activeSelf);
	}

	[Fact]
	public void EveryRaceOfASessionPaysAndWinningTheSeasonReportsItsAchievements()
	{
		EndGameSetter end = BuildEndPopUp();
		Play();
		foreach (StageInfo stage in GuiManager.stages)
		{
			StageManager.LevelSetup(stage);
			GuiManager.EndGame(1);
			Assert.Equal("Perfect race", end.title.text);
		}
		// Winning every stage totals 450 coins and 9 stars, and reports first win, first season
		// and all stars in that order.
		Assert.Equal(450, GuiManager.coins);
		Assert.Equal(9, StarsCounter.starsAmount);
		Assert.Equal(new[] { "firstwin", "firstseason", "allstars" }, GameServicesManager.instance.achievements);
	}

	[Fact]
	public void ARaceWithNoStarsPaysNothingAndContinuesToTheMenu()
	{
		EndGameSetter end = BuildEndPopUp();
		Play();
		StageManager.LevelSetup(Stage(0));
		// Eighth place earns nothing, keeps the next stage locked, and Continue returns to the
		// Menu scene a frame later.
		GuiManager.EndGame(8);

		Assert.Equal("Better luck next time", end.title.text);
		Assert.Equal("popupBad", end.background.sprite.name);
		Assert.Equal("+ 0", end.coinsText.text);
		Assert.Equal(0, GuiManager.coins);
		Assert.False(Stage(1).unlocked);
		end.Continue();
		Host.Frame();
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void QuickRaceEndPaysItsFixedRewards()
	{
		EndGameSetter end = BuildEndPopUp();
		Play();
		StageManager.QuickRace();
		// Third in a quick race pays a fixed 50 coins and 20 experience with one star, and leaves
		// season state as it was.
		GuiManager.EndQuickRace(3);

		Assert.Equal("Not bad", end.title.text);
		Assert.Equal("*--", Stars(end.starsToggle));
		Assert.Equal("+ 50", end.coinsText.text);
		Assert.Equal("+ 20", end.xpText.text);
		Assert.Equal(50, GuiManager.coins);
		Assert.Equal(20, GuiManager.playerPx);
		Assert.False(ReOpenSeason.reOpen);
		Assert.Equal(0, Stage(0).starAmount);
	}

	[Fact]
	public void VideosDoubleTheRaceRewardThenReturnToTheMenu()
	{
		StageManager.LevelSetup(Stage(0));
		GameObject panel = Make("DuplicateReward");
		DuplicateRewardSetter coins = Add<DuplicateRewardSetter>("Coins", panel, false);
		DuplicateRewardSetter px = Add<DuplicateRewardSetter>("Px", panel, false);
		foreach (DuplicateRewardSetter setter in new[] { coins, px })
		{
			setter.currentAmount = Add<Text>("Amount", setter.gameObject);
			setter.button = Add<Button>("Button", setter.gameObject);
			setter.gameObject.SetActive(true);
		}
		coins.rewardType = DuplicateRewardSetter.rewardTypes.coins;
		coins.neighbour = px;
		px.neighbour = coins;
		Play();
		// Stage 0's rewards show 100 coins and 50 experience.
		Assert.Equal("100", coins.currentAmount.text);
		Assert.Equal("50", px.currentAmount.text);

		// The first tap pays the base 100 and shows the doubled 200 in green. The second pays 200
		// and hides the setter, for 300 in all.
		Tap(coins.button);
		Assert.Equal(100, GuiManager.coins);
		Assert.Equal(0, GuiManager.playerPx);
		Assert.Equal("200", coins.currentAmount.text);
		Assert.Equal(Color.green, coins.currentAmount.color);
		Tap(coins.button);
		Assert.Equal(300, GuiManager.coins);
		Assert.False(coins.gameObject.activeSelf);
		// Experience follows the same steps, 50 then 100, for 150: level 2 with 90 left after the
		// 60.
		Tap(px.button);
		Tap(px.button);
		Assert.Equal(2, GuiManager.playerLevel);
		Assert.Equal(150 - 60, GuiManager.playerPx);
		// With both rewards used, the next frame returns to the Menu scene.
		Host.Frame();
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
	}
}
