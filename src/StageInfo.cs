/*
 * Describes one race stage as an asset and stores its best star count and unlocked flag in
 * SerializationManager under keys prefixed with id. CompleteLevel pays rewards and unlocks the
 * listed stages on any run with at least one star. It reports stars and achievements only when the
 * run beats the stored best.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu (fileName = "StageInfo", menuName = "CustomScriptables/StageInfo", order = 1)]
public class StageInfo : ScriptableObject
{
	public string id;
	public string stageName;
	public string sceneName;
	public bool unlockedAtStart = false;
	[Range(0,15)]
	public int opponents = 9;
	public int laps = 2;
	public bool mirrorMode;
	public Sprite flag;
	public Sprite circuit;

	public enum Difficulties
	{
		Easy,
		Meduim,
		Hard
	}
	public Difficulties difficulty;

	/// <summary>
	/// One description per Modes value, in the same order as the enum.
	/// </summary>
	public readonly List<string> modeDescriptions = new List<string> {"Complete the track","Do not be the last to complete laps","Drive full speed","Complete the race before the time runs out","Every 30 seconds, a driver will be disqualified"};
	public enum Modes {Circuit,LapKnockout,SpeedTrap,Checkpoints,Elimination}
	public Modes mode;
	public List<float> checkPointTimes;
	/// <summary>
	/// Finishing positions read by GuiManager.EndGame: matching the first earns 3 stars, the second
	/// 2, and the third 1.
	/// </summary>
	public List<int> targets;

	public int coinsReward;
	public int pxReward;
	public List<StageInfo> unlockStages;

	public int starAmount
	{
		get { return SerializationManager.ReadFileInt (id + "_starAmount", 0); }
		set { SerializationManager.SaveFile (id + "_starAmount", value); }
	}
	public bool unlocked
	{
		get { return SerializationManager.ReadFileBool (id + "_unlocked", unlockedAtStart); }
		set { SerializationManager.SaveFile (id + "_unlocked", value); }
	}

	public void CompleteLevel (int stars )
	{
		// Not limited to the first win: every run with stars pays coins and experience again.
		if(stars > 0)
		{
			GuiManager.coins += coinsReward;
            GuiManager.playerPx += pxReward;
			foreach (var stage in unlockStages)
			{
				stage.unlocked = true;
			}
            
		}
		if (starAmount < stars)
		{
			starAmount = stars;
			StarsCounter.SubmitStarsScore();
			if (id == GuiManager.stages[0].id && stars >= 3)
			{
				GameServicesManager.instance.ReportAchievement("firstwin");
			}
			if (id == GuiManager.stages[GuiManager.stages.Count-1].id)
			{
				GameServicesManager.instance.ReportAchievement("firstseason");
				StarsCounter.CheckAllStarsFirstSeason();
			}
		}
	}

}
