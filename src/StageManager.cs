using UnityEngine;
using System;
using UnityEngine.SceneManagement;

/// <summary>
/// Hands race settings to the race scene through PlayerPrefs keys and the static currentStage.
/// </summary>
public static class StageManager
{
    public static StageInfo currentStage = null;

    public static bool isQuickRace;

    public static void LevelSetup(StageInfo level)
    {
        // Cleared here so a stage started after a quick race is not treated as one, and so the
        // race's end is paid again.
        isQuickRace = false;
        GuiManager.isFinished = false;

        currentStage = level;

        // Both setups read the selected car, so GetSelectedItem must return an item before either
        // runs.
        PlayerPrefs.SetString("PlayerVehicle", GuiManager.GetSelectedItem().key);
        PlayerPrefs.SetString("RaceType", level.mode.ToString());
        PlayerPrefs.SetString("AiDifficulty", level.difficulty.ToString());
        PlayerPrefs.SetInt("Opponents", level.opponents);
        PlayerPrefs.SetInt("Laps", level.laps);
        PlayerPrefs.SetString("TrackName", level.stageName);

        //Analytics
        AnalyticsManager.instance.SendEvent("Selection", GuiManager.GetSelectedItem().itemName, string.Empty);
        AnalyticsManager.instance.SendEvent("Play", level.id);

    }

    public static string QuickRace()
    {

        // Until the tutorial is completed, the first stage is always used. The int overload of
        // Range excludes its upper bound, so with 5 stages the index is 0 to 4.
        if (TutorialManager.currentState == TutorialManager.states.completed)
            currentStage = GuiManager.stages[UnityEngine.Random.Range(0, GuiManager.stages.Count)];
        else
            currentStage = GuiManager.stages[0];
        
        // Quick race settings are fixed at one Circuit lap against seven opponents, whatever the
        // stage's own values are.
        isQuickRace = true;

        PlayerPrefs.SetString("PlayerVehicle", GuiManager.GetSelectedItem().key);
        PlayerPrefs.SetString("RaceType", "Circuit");
        PlayerPrefs.SetString("AiDifficulty", "Meduim");
        PlayerPrefs.SetInt("Opponents", 7);
        PlayerPrefs.SetInt("Laps", 1);
        PlayerPrefs.SetString("TrackName", "Quick Race");

        //Analytics
        AnalyticsManager.instance.SendEvent("Selection", GuiManager.GetSelectedItem().itemName, string.Empty);
        AnalyticsManager.instance.SendEvent("Play", "Quick Race");

        // Only prepares the settings. The caller loads the returned scene.
        return currentStage.sceneName;
    }
	
}
