/*
 * Fills in and opens the popup for the stage held in the static currentLevel. Other code sets
 * currentLevel and invokes the static OpenPopup delegate, which reaches SetSkin while this
 * component is enabled. The Play button spends one unit of gas and opens the pole reward panel.
 * When PolePositionReward raises OnLoadLevel, the loading overlay appears, and half a second later
 * StageManager records the stage settings and the stage scene loads.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class SeasonSetter : MonoBehaviour
{
    /// <summary>
    /// Must be set before OpenPopup is invoked or LoadStage runs, because SetSkin and LoadStage
    /// read it without a null check.
    /// </summary>
    public static StageInfo currentLevel;

    [Header("UI References")]
    public GameObject popUp;
    public Text stageName;
    public Text modeName;
    public Text descriptionMode;
    public Image flagIcon;
    public Image circuitIcon;
    public List<Toggle> starsToggle;
    public List<Text> targets;
    public Button playButton;
    public GameObject poleRewardPanel;

    public delegate void Delegator();
    public static Delegator OpenPopup;

    public GameObject loading;

    void OnEnable()
    {
        OpenPopup += SetSkin;
        PolePositionReward.OnLoadLevel += ShowLoadingAndLoadLevel;
    }

    void OnDisable()
    {
        OpenPopup -= SetSkin;
        PolePositionReward.OnLoadLevel -= ShowLoadingAndLoadLevel;
    }

    void Awake()
    {
        playButton.onClick.AddListener(ButtonAction);
    }

    void SetSkin()
    {
        stageName.text = currentLevel.stageName;
        modeName.text = "MODE " + currentLevel.mode.ToString().ToUpper();
        
        //Translation
        int id = 0;
        // Maps each mode to a translated description id from 21 to 25. Any other mode leaves id at
        // 0.
        switch (currentLevel.mode)
        {
            case StageInfo.Modes.Circuit:
                id = 21;
                break;
            case StageInfo.Modes.LapKnockout:
                id = 22;
                break;
            case StageInfo.Modes.SpeedTrap:
                id = 23;
                break;
            case StageInfo.Modes.Checkpoints:
                id = 24;
                break;
            case StageInfo.Modes.Elimination:
                id = 25;
                break;
        }

        string description = SentencesReader.instance.Translation(id);

        descriptionMode.text = description.ToUpper();

        flagIcon.sprite = currentLevel.flag;
        circuitIcon.sprite = currentLevel.circuit;

        // The loop runs over the label list, so currentLevel.targets must hold at least as many
        // entries as there are target labels.
        for(int i = 0; i < targets.Count; i++)
        {
            targets[i].text = currentLevel.targets[i].ToString() + " POSITION";
        }

        SetStars();
        popUp.SetActive(true);
    }

    void SetStars()
    {
        for(int i = 0; i < starsToggle.Count; i++)
        {
            // Stars are lit from the left. With starAmount 2 and three toggles, indexes 0 and 1
            // are on and index 2 is off.
            starsToggle[i].isOn = i < currentLevel.starAmount;
        }

    }

    void LoadStage()
    {
        StageManager.LevelSetup(currentLevel);
        
        SceneManager.LoadScene(currentLevel.sceneName);
    }

    public void OpenPoleReward()
    {
        poleRewardPanel.SetActive(true);
    }

    void ButtonAction()
    {
        // With no gas left, the gas popup opens and nothing is spent.
        if(GuiManager.gasAmount <= 0)
        {
            PopUpManager.OpenGas();
        }
        else
        {
            GuiManager.gasAmount -= 1;
            OpenPoleReward();
        }
    }

    void ShowLoadingAndLoadLevel()
    {
        loading.SetActive(true);

        // LoadStage is called by its name as a string, so renaming that method stops the delayed
        // load without a compile error.
        Invoke("LoadStage", 0.5f);
    }
}
