/*
 * Reopens the season screen instead of the main menu when GuiManager last ended a championship
 * stage, consuming the static flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class ReOpenSeason : MonoBehaviour
{
	public GameObject main;
	public GameObject season;

	public List<LevelSetter> levels;

	public static bool reOpen = false;

	void Start ()
	{
		if (reOpen)
		{
			reOpen = false;
			ReOpen();
		}
	}

	void ReOpen ()
	{
		main.SetActive(false);
		season.SetActive(true);
		
	}

	public void OpenLastLevel ()
	{
		LevelSetter level = null;

		// Stops at the first locked level, so the choice is the last of the leading unlocked run:
		// unlocked, unlocked, locked, unlocked picks the second.
		for (int i = 0; i < levels.Count; i++)
		{
			if (levels[i].level.unlocked)
				level = levels[i];
			else
				break;
		}
		if (level != null)
			level.LevelButton();
	}
}
