/*
 * Builds each screen as an inactive root object, fills every component field it needs, and only
 * then activates the root, so the components' Awake and OnEnable already see their fields filled.
 * A Host.Frame afterwards runs their Start. Taps are made by invoking a Button's onClick directly.
 * The scene change Play asks for is applied only at the end of a frame, so the example runs frames
 * to reach it. The race screen is then built the same way on a fresh root.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the host's part for one season stage: builds the menu as its scene would, taps the first
/// stage and Play, skips the pole reward, then ends the race at the position given on the command
/// line (1 by default), printing what the labels show at each step.
/// </summary>
static class Program
{
	/// <summary>
	/// The child takes the given active flag, but it wakes only when every parent is active too, so
	/// children made under the inactive Menu or Race root wait for that root to be activated.
	/// </summary>
	static GameObject Make(string name, GameObject parent, bool active = true)
	{
		GameObject gameObject = new GameObject(name);
		gameObject.transform.parent = parent.transform;
		gameObject.SetActive(active);
		return gameObject;
	}

	/// <summary>
	/// Each component gets its own child object named by the caller, which is how the labels and
	/// buttons below are kept apart.
	/// </summary>
	static T Add<T>(string name, GameObject parent, bool active = true) where T : Component, new()
	{
		return Make(name, parent, active).AddComponent<T>();
	}

	/// <summary>
	/// The three toggles sit under one "Stars" child and the list keeps them in order, first star
	/// first.
	/// </summary>
	static List<Toggle> Stars(GameObject parent)
	{
		GameObject row = Make("Stars", parent);
		return new List<Toggle> { Add<Toggle>("Star1", row), Add<Toggle>("Star2", row), Add<Toggle>("Star3", row) };
	}

	/// <summary>
	/// One character a star, in list order: first two on and the third off gives "**-".
	/// </summary>
	static string Show(List<Toggle> stars)
	{
		return string.Concat(stars.ConvertAll(s => s.isOn ? "*" : "-"));
	}

	static void Main(string[] args)
	{
		// A position that is not a whole number makes int.Parse throw before anything is built.
		int position = args.Length > 0 ? int.Parse(args[0]) : 1;
		Console.WriteLine("Save folder: " + Application.persistentDataPath);

		// The root stays inactive until every field below is set; it is switched on by
		// menu.SetActive(true) further down.
		GameObject menu = new GameObject("Menu");
		menu.SetActive(false);
		Add<SentencesReader>("SentencesReader", menu);
		PopUpManager popUps = Add<PopUpManager>("PopUps", menu);
		popUps.coinsPanel = Make("CoinsPopUp", menu, false);
		popUps.hardCoinsPanel = Make("HardCoinsPopUp", menu, false);
		popUps.gasPanel = Make("GasPopUp", menu, false);
		Text coins = Add<Text>("Coins", menu);
		coins.gameObject.AddComponent<CoinsSetter>().extraCoins = Add<Text>("ExtraCoins", menu, false);
		Text gas = Add<Text>("Gas", menu);
		gas.gameObject.AddComponent<GasSetter>();
		Text level = Add<Text>("Level", menu);
		level.gameObject.AddComponent<PlayerLevelSetter>();

		List<LevelSetter> stageButtons = new List<LevelSetter>();
		// One stage button for each entry of GuiManager.stages, each named by its stage id.
		foreach (StageInfo stage in GuiManager.stages)
		{
			LevelSetter button = Add<LevelSetter>(stage.id, menu);
			button.level = stage;
			button.levelName = Add<Text>("Name", button.gameObject);
			button.starsToggle = Stars(button.gameObject);
			button.icon = Add<Image>("Icon", button.gameObject);
			// The tap on the first stage goes through this Button on the icon.
			button.icon.gameObject.AddComponent<Button>();
			stageButtons.Add(button);
		}

		SeasonSetter season = Add<SeasonSetter>("Season", menu);
		season.popUp = Make("StagePopUp", menu, false);
		season.stageName = Add<Text>("StageName", season.popUp);
		season.modeName = Add<Text>("ModeName", season.popUp);
		season.descriptionMode = Add<Text>("Description", season.popUp);
		season.flagIcon = Add<Image>("Flag", season.popUp);
		season.circuitIcon = Add<Image>("Circuit", season.popUp);
		season.starsToggle = Stars(season.popUp);
		season.targets = new List<Text> { Add<Text>("Target1", season.popUp), Add<Text>("Target2", season.popUp), Add<Text>("Target3", season.popUp) };
		season.playButton = Add<Button>("Play", season.popUp);
		season.poleRewardPanel = Add<PolePositionReward>("PoleReward", menu, false).gameObject;
		season.loading = Make("Loading", menu, false);

		// Activating the root wakes every component built under it. The frame that follows runs
		// Start, so the labels are read only after it.
		menu.SetActive(true);
		Host.Frame();
		Console.WriteLine("Menu: coins " + coins.text + ", gas " + gas.text + ", level " + level.text);
		foreach (LevelSetter button in stageButtons)
			Console.WriteLine("  stage button: " + button.levelName.text + " " + Show(button.starsToggle));

		// Invoking onClick stands in for the player's tap.
		stageButtons[0].icon.GetComponent<Button>().onClick.Invoke();
		Console.WriteLine("Tap the first stage: " + season.stageName.text + ", " + season.modeName.text + " - " + season.descriptionMode.text
			+ ", targets " + string.Join(" / ", season.targets.ConvertAll(t => t.text)) + ", stars " + Show(season.starsToggle));

		season.playButton.onClick.Invoke();
		Console.WriteLine("Tap Play: gas " + gas.text + ", pole reward panel open: " + season.poleRewardPanel.activeSelf);

		// Switching the panel off runs its components' OnDisable, and the next line shows whether
		// loading was shown because of it.
		season.poleRewardPanel.SetActive(false);
		Console.WriteLine("Close the pole reward panel: loading shown: " + season.loading.activeSelf);
		// The pending scene load is applied only at the end of a frame and destroys the Menu root.
		// 0.6 s of frames lets the load and any shorter wait finish.
		Host.Run(0.6f);
		Console.WriteLine("Scene loaded: " + SceneManager.GetActiveScene().name + " (" + PlayerPrefs.GetString("PlayerVehicle") + ", "
			+ PlayerPrefs.GetString("RaceType") + ", " + PlayerPrefs.GetString("AiDifficulty") + ", " + PlayerPrefs.GetInt("Opponents")
			+ " opponents, " + PlayerPrefs.GetInt("Laps") + " laps)");

		// The menu is gone by now, so the race screen gets a root of its own.
		GameObject race = new GameObject("Race");
		race.SetActive(false);
		Add<SentencesReader>("SentencesReader", race);
		EndGameSetter end = Add<EndGameSetter>("EndGame", race);
		end.popUp = Make("EndPopUp", race, false);
		end.background = Add<Image>("Background", end.popUp);
		end.title = Add<Text>("Title", end.popUp);
		end.starsToggle = Stars(end.popUp);
		end.posText = Add<Text>("Position", end.popUp);
		end.coinsText = Add<Text>("Coins", end.popUp);
		end.xpText = Add<Text>("Experience", end.popUp);
		end.duplicateRewardPanel = Make("DuplicateReward", race, false);
		end.advice = Make("Advice", end.popUp, false);
		race.SetActive(true);
		Host.Frame();

		GuiManager.EndGame(position);
		Console.WriteLine("Race ends at position " + position + ": " + end.title.text + ", " + Show(end.starsToggle) + ", " + end.posText.text
			+ ", coins " + end.coinsText.text + ", experience " + end.xpText.text);
		Console.WriteLine("Saved: coins " + GuiManager.coins + ", season stars " + StarsCounter.starsAmount + "/" + StarsCounter.totalStarsAmount);
	}
}
