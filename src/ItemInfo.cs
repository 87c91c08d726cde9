/*
 * Describes one car as an asset: fixed base stats and prices, plus per-car upgrade levels and
 * unlocked and selected flags stored in SerializationManager under keys built from id. SelectItem
 * raises the static OnSelectItem with the car's id. Every loaded ItemInfo that subscribed in
 * OnEnable then sets its own selected flag to whether that id matches, so only one subscribed item
 * stays selected. Current stats add the summed upgrade bonus for the stored level to the base
 * value.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu (fileName = "ItemInfo", menuName = "CustomScriptables/ItemInfo", order = 2)]
public class ItemInfo : ScriptableObject
{
	public string id;
	public string itemName;
	public string key;
	public bool selectedAtStart = false;
	public bool unlockedAtStart = false;
	public List<unlockModes> unlockBy;
	public int priceInCoins = 0;
	public int priceInHardCoins = 0;
	public int priceInVideos = 0;
	[Header("SPEED")]
	[Range(0,325)]
	public int speed = 0;
	public string speedName = "";
	public string speedDescription = "";
	[Header("BRAKES")]
	[Range(0,325)]
	public int brakes = 0;
	public string brakesName = "";
	public string brakesDescription = "";
	[Header("ACCEL")]
	[Range(0,325)]
	public int accel = 0;
	public string accelName = "";
	public string accelDescription = "";
	public enum unlockModes {
		videoReward,
		softCoins,
		hardCoins,
		videoPurchase
	}

	public int speedLevel
	{
		get { return SerializationManager.ReadFileInt ("speedUpgrade_"+id, 0); }
		set { SerializationManager.SaveFile ("speedUpgrade_"+id, value); }
	}
	public int brakesLevel
	{
		get { return SerializationManager.ReadFileInt ("brakesUpgrade_"+id, 0); }
		set { SerializationManager.SaveFile ("brakesUpgrade_"+id, value); }
	}
	public int accelLevel
	{
		get { return SerializationManager.ReadFileInt ("accelUpgrade_"+id, 0); }
		set { SerializationManager.SaveFile ("accelUpgrade_"+id, value); }
	}
	/// <summary>
	/// Without a saved value, a car that is selected at start also counts as unlocked.
	/// </summary>
	public bool unlocked
	{
		get { return SerializationManager.ReadFileBool ("unlocked_"+id, unlockedAtStart || selectedAtStart); }
		set { SerializationManager.SaveFile ("unlocked_"+id, value); }
	}
	public bool selected
	{
		get { return SerializationManager.ReadFileBool ("selected_"+id, selectedAtStart); }
		set { SerializationManager.SaveFile ("selected_"+id, value); }
	}

	void OnEnable ()
	{
		OnSelectItem += CheckSelectSkin;
	}
	void OnDisable ()
	{
		OnSelectItem -= CheckSelectSkin;
	}

	//events
	public delegate void EventHandlerId(string _id);
	public static event EventHandlerId OnSelectItem;

	public static void NotifySelectItem(string _id)
	{
		if (OnSelectItem != null)
		{
			OnSelectItem(_id);
		}
	}

	/// <summary>
	/// Runs on every subscribed item for each selection, clearing the flag on all but the matching
	/// id.
	/// </summary>
	void CheckSelectSkin (string _id)
	{
		selected = _id == id;
	}

	public void SelectItem ()
	{
		NotifySelectItem(id);
	}


	public readonly List<int> priceTable = new List<int>{0,50,100,150,300,500,1200,2500,3000,5000,10000};
	public readonly List<int> upgradeTable = new List<int>{0,50,45,40,35,30,25,20,15,10,5};
	public readonly List<int> timeTable = new List<int>{0,20,40,120,300,1800,3600,10800,18000,28800,43200};

	/// <summary>
	/// Sums upgradeTable entries 0 through level: level 0 gives 0, level 2 gives 0+50+45 = 95, and
	/// any level of 10 or more gives the full 275.
	/// </summary>
	int CalculateUpgrade (int level)
	{
		int amount = 0;
		for (int i = 0; i < upgradeTable.Count; i++)
		{
			if (i <= level)
			{
				amount += upgradeTable[i];
			}
			else
			{
				break;
			}
		}
		return amount;
	}
	public int GetUpgradeSpeed ()
	{
		return CalculateUpgrade(speedLevel);
	}
	public int GetUpgradeBrakes ()
	{
		return CalculateUpgrade(brakesLevel);
	}
	public int GetUpgradeAccel ()
	{
		return CalculateUpgrade(accelLevel);
	}

	public int GetCurrentSpeed ()
	{
		return speed + GetUpgradeSpeed();
	}
	public int GetCurrentBrakes ()
	{
		return brakes + GetUpgradeBrakes();
	}
	public int GetCurrentAccel ()
	{
		return accel + GetUpgradeAccel();
	}

	/// <summary>
	/// Passing upgradeTable.Count goes past the last index, so the whole table is summed and the
	/// result is base + 275.
	/// </summary>
	public int GetTotalSpeed ()
	{
		return speed + CalculateUpgrade(upgradeTable.Count);
	}
	public int GetTotalBrakes ()
	{
		return brakes + CalculateUpgrade(upgradeTable.Count);
	}
	public int GetTotalAccel ()
	{
		return accel + CalculateUpgrade(upgradeTable.Count);
	}

}
