/*
 * Holds global game state as statics. Currency, gas, player level and experience are read from and
 * written to SerializationManager on every access, and each setter raises its matching change
 * event. Item and stage assets are loaded once from Resources and cached. EndGame and EndQuickRace
 * turn a finishing position into a star count, pass it to OnEndGame, and set ReOpenSeason.reOpen
 * so the menu reopens the season screen only after a championship stage.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class GuiManager
{
	public delegate void EventHandler();
	public delegate void EventHandler2Int(int pos, int stars);
	public delegate void EventHandlerInt(int i);
	public static EventHandler OnChangeCoins;
	public static EventHandler OnChangeHardCoins;
    public static EventHandler OnChangePlayerLevel;
    public static EventHandler OnChangePlayerPx;
	public static EventHandler OnChangeGas;
	public static EventHandler2Int OnEndGame;
	public static GameModes currentGameMode = GameModes.None;
    public enum GameModes {None,Championship,QuickRace}
	/// <summary>
	/// Whoever asked for the rewarded ad now showing. Every reward script gets Adman's shared reward
	/// event, and a new request takes over from one whose ad was closed before its end.
	/// </summary>
	public static object videoRequester;
	/// <summary>
	/// Each Notify method checks for null first, because raising a delegate with no subscribers
	/// would throw.
	/// </summary>
	public static void NotifyEndGame(int pos, int stars)
	{
		if (OnEndGame != null)
		{
			OnEndGame(pos, stars);
		}
	}
	public static void NotifyChangeCoins()
	{
		if (OnChangeCoins != null)
		{
			OnChangeCoins();
		}
	}
	public static void NotifyChangeHardCoins()
	{
		if (OnChangeHardCoins != null)
		{
			OnChangeHardCoins();
		}
	}
    public static void NotifyChangePlayerLevel()
	{
		if (OnChangePlayerLevel != null)
		{
			OnChangePlayerLevel();
		}
	}
    public static void NotifyChangePlayerPx()
	{
		if (OnChangePlayerPx != null)
		{
			OnChangePlayerPx();
		}
	}
	public static void NotifyChangeGas()
	{
		if (OnChangeGas != null)
		{
			OnChangeGas();
		}
	}
	public static int coins
	{
		get
		{
			return SerializationManager.ReadFileInt("coins", 0);
		}
		set
		{
			SerializationManager.SaveFile("coins", value);
			NotifyChangeCoins();
		}
	}
	public static int hardCoins
	{
		get
		{
			return SerializationManager.ReadFileInt("hardCoins", 0);
		}
		set
		{
			SerializationManager.SaveFile("hardCoins", value);
			NotifyChangeHardCoins();
		}
	}
	/// <summary>
	/// An unsaved value reads as maxGasAmount, so a new player starts with a full tank of 10.
	/// </summary>
	public static int gasAmount
	{
		get
		{
			return SerializationManager.ReadFileInt("gasAmount", maxGasAmount);
		}
		set
		{
			SerializationManager.SaveFile("gasAmount", value);
			NotifyChangeGas();
		}
	}
	static readonly public int quickRacePx = 20;
	static readonly public int quickRaceCoins = 50;
	public static int maxGasAmount = 10;
	public static int playerLevel
    {
        get
        {
            return SerializationManager.ReadFileInt("playerLevel", 1);
        }
        set
        {
            SerializationManager.SaveFile("playerLevel", value);
            NotifyChangePlayerLevel();
        }
    }
    public static int playerPx
    {
        get
        {
            return SerializationManager.ReadFileInt("playerPx", 0);
        }
        // Every write re-runs CheckLevelUp, and its own write to playerPx recurses until the
        // remainder no longer covers the next level.
        set
        {
            SerializationManager.SaveFile("playerPx", value);
            NotifyChangePlayerPx();
            CheckLevelUp();
        }
    }
    /// <summary>
    /// playerLevel is raised before the subtraction so that the recursive check uses the following
    /// level. Example from level 1 with 250 px: 60 needed, giving level 2 with 190; then 143
    /// needed, giving level 3 with 47; then 241 needed, so it stops.
    /// </summary>
    public static void CheckLevelUp ()
    {
        int requirePx = CalculateRequirePx(playerLevel + 1);
        if (playerPx >= requirePx)
        {
            playerLevel++;
            playerPx -= requirePx;
        }
    }
    public static int CalculateRequirePx()
    {
        int level = playerLevel + 1;
        return System.Convert.ToInt32(Mathf.Log10(level) * level * 100);
    }
    /// <summary>
    /// The cost of reaching a level is 100 * level * log10(level), rounded: level 2 gives 60, level
    /// 3 gives 143, level 10 gives 1000, and level 1 gives 0.
    /// </summary>
    public static int CalculateRequirePx(int level)
    {
        return System.Convert.ToInt32(Mathf.Log10(level) * level * 100);
    }
	static List<ItemInfo> itemsR;
	/// <summary>
	/// Loaded from the Resources Items folder on first read and cached; assigning null forces a
	/// reload on the next read.
	/// </summary>
	public static List<ItemInfo> items
	{
		get
		{
			if (itemsR == null)
			{
				itemsR = new List<ItemInfo>();
				var items_ = Resources.LoadAll<ItemInfo>("Items");
				for (int i = 0; i < items_.Length; i++)
				{
					itemsR.Add(items_[i]);
				}
			}
			return itemsR;
		}
		set
		{
			itemsR = value;
		}
	}
	static List<StageInfo> stagesR;
	public static List<StageInfo> stages
	{
		get
		{
			if (stagesR == null)
			{
				stagesR = new List<StageInfo>();
				var stages_ = Resources.LoadAll<StageInfo>("Stages");
				for (int i = 0; i < stages_.Length; i++)
				{
					stagesR.Add(stages_[i]);
				}
			}
			return stagesR;
		}
		set
		{
			stagesR = value;
		}
	}

	public static ItemInfo GetSelectedItem ()
	{
		ItemInfo item = null;
		foreach (var carItem in items)
		{
			if (carItem.selected)
			{
				item = carItem;
				break;
			}
		}
		return item;
	}
	public static ItemInfo GetItemById (string id)
	{
		ItemInfo item = null;
		foreach (var carItem in items)
		{
			if (carItem.id == id)
			{
				item = carItem;
				break;
			}
		}
		return item;
	}

	public static bool isFinished;

	/// <summary>
	/// isFinished lets only the first call count; later calls return at once while it stays true.
	/// </summary>
	public static void EndGame(int pos)
	{
		if (isFinished)
			return;
		isFinished = true;
		int starAmount = 3;


		// Stars start at 3 and drop by one for each target passed before the position is found,
		// never below 0. With targets {1,2,3}, position 2 earns 2 stars and position 5 earns 0.
		for (int i = 0; i < StageManager.currentStage.targets.Count; i++)
		{
			if (pos == StageManager.currentStage.targets[i])
			{
				break;
			}
			if(starAmount >= 1)
				starAmount--;
		}

		StageManager.currentStage.CompleteLevel(starAmount);

		NotifyEndGame(pos, starAmount);

		ReOpenSeason.reOpen = true;
	}
	/// <summary>
	/// Uses fixed targets 1, 2 and 3: first place earns 3 stars, third earns 1, and anything lower
	/// earns 0. No stage is completed here.
	/// </summary>
	public static void EndQuickRace(int pos)
	{
		int starAmount = 3;

		for (int i = 1; i <= 3; i++)
		{
			if (pos == i)
			{
				break;
			}
			if(starAmount >= 1)
				starAmount--;
		}

		NotifyEndGame(pos, starAmount);
		ReOpenSeason.reOpen = false;
	}
}
