using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh save folder and an empty, inactive scene root. A test builds its
/// objects under the root and wires their fields as a scene would, then Play() activates the root
/// (Awake, OnEnable) and runs the first frame (Start).
/// </summary>
public abstract class GameTest
{
	protected readonly GameObject scene;

	protected GameTest()
	{
		Host.Reset();
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "racing-tests", Guid.NewGuid().ToString("N"));
		StageManager.currentStage = null;
		StageManager.isQuickRace = false;
		GuiManager.isFinished = false;
		ReOpenSeason.reOpen = false;
		StoryManager.idToShow = string.Empty;
		NotificationsManager.scheduled.Clear();
		Adman.instance.closeEarly = false;
		AnalyticsManager.instance.events.Clear();
		GameServicesManager.instance.achievements.Clear();
		scene = new GameObject("Scene");
		scene.SetActive(false);
	}

	protected GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		GameObject gameObject = new GameObject(name);
		gameObject.transform.parent = (parent ?? scene).transform;
		gameObject.SetActive(active);
		return gameObject;
	}

	protected T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
	{
		return Make(name, parent, active).AddComponent<T>();
	}

	protected List<T> AddMany<T>(string name, int count, GameObject parent = null) where T : Component, new()
	{
		List<T> list = new List<T>();
		for (int i = 0; i < count; i++)
			list.Add(Add<T>(name + i, parent));
		return list;
	}

	/// <summary>A label whose parent row is shown and hidden by the scripts.</summary>
	protected Text RowLabel(string name, GameObject parent = null)
	{
		return Add<Text>(name, Make(name + "Row", parent));
	}

	protected static string Shown(params GameObject[] objects)
	{
		return string.Concat(Array.ConvertAll(objects, o => o.activeSelf ? "1" : "0"));
	}

	protected static string Stars(List<Toggle> stars)
	{
		return string.Concat(stars.ConvertAll(s => s.isOn ? "*" : "-"));
	}

	protected static ItemInfo Item(string id)
	{
		return GuiManager.GetItemById(id);
	}

	protected static void Tap(Component button)
	{
		button.GetComponent<Button>().onClick.Invoke();
	}

	protected PopUpManager PopUps()
	{
		PopUpManager popUps = Add<PopUpManager>("PopUps");
		popUps.coinsPanel = Make("CoinsPopUp", null, false);
		popUps.hardCoinsPanel = Make("HardCoinsPopUp", null, false);
		popUps.gasPanel = Make("GasPopUp", null, false);
		return popUps;
	}

	/// <summary>A new scene root, as after the game is closed and opened again or a scene loads.</summary>
	protected GameObject Restart()
	{
		Host.Reset();
		GameObject root = new GameObject("Menu");
		root.SetActive(false);
		return root;
	}

	protected void Play()
	{
		scene.SetActive(true);
		Host.Frame();
	}

	/// <summary>Lets a clock's saved countdown end now, as if its time passed while the game was closed.</summary>
	protected static void EndClock(ClockManager clock)
	{
		SerializationManager.SaveFile("clockEnd_" + clock.gameObject.name, DateTime.UtcNow.Ticks);
	}
}
