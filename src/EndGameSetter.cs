/*
 * Fills and shows the end-of-race popup when GuiManager raises its end-game event with the
 * finishing position and star count. The stars choose the title text and background sprite, tick
 * the star toggles and decide whether advice appears. Quick races pay their coins and px at this
 * point, while stage rewards are only shown. Continue later uses the stars stored by SetStars to
 * open the duplicate-reward panel or return to the menu.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class EndGameSetter : MonoBehaviour
{
    [Header("UI References")]
    public GameObject popUp;
    public Image background;
    public Text title;
    public List<Toggle> starsToggle;
    public Text posText;
    public Text coinsText;
    public Text xpText;
    public GameObject duplicateRewardPanel;
    public GameObject advice;

    int currentStars;

    void OnEnable()
    {
        GuiManager.OnEndGame += SetSkin;
    }

    void OnDisable()
    {
        GuiManager.OnEndGame -= SetSkin;
    }

    void SetSkin(int pos, int stars)
    {
        Debug.Log("EndSetter - POS: " + pos + " STARS: " + stars);

        // Star counts outside 0 to 3 match no case and leave the title and background unchanged.
        switch (stars)
        {
            case 0:
                title.text = SentencesReader.instance.Translation(30);
                background.sprite = Resources.Load<Sprite>("UIReferences/popupBad");
                break;
            case 1:
                title.text = SentencesReader.instance.Translation(31);
                background.sprite = Resources.Load<Sprite>("UIReferences/popupGood");
                break;
            case 2:
                title.text = SentencesReader.instance.Translation(32);
                background.sprite = Resources.Load<Sprite>("UIReferences/popupGood");
                break;
            case 3:
                title.text = SentencesReader.instance.Translation(33);
                background.sprite = Resources.Load<Sprite>("UIReferences/popupGood");
                break;
        }

        SetStars(stars);

        posText.text = "POS: " + pos;

        if (!StageManager.isQuickRace)
        {
            // Stage rewards are only displayed here; StageInfo.CompleteLevel pays them, and zero
            // stars earn nothing.
            coinsText.text = "+ " + (stars >= 1 ? StageManager.currentStage.coinsReward : 0);
            xpText.text = "+ " + (stars >= 1 ? StageManager.currentStage.pxReward : 0);
        }
        else
        {
            // Quick-race rewards are credited as the popup is filled, before any duplicate-reward
            // video can add more.
            GuiManager.playerPx += GuiManager.quickRacePx;
            GuiManager.coins += GuiManager.quickRaceCoins;
            coinsText.text = "+ " + GuiManager.quickRaceCoins;
            xpText.text = "+ " + GuiManager.quickRacePx;
        }

        // Advice appears for any result under three stars.
        advice.SetActive(stars < 3);

        popUp.SetActive(true);
    }

    void SetStars(int stars)
    {
        // Kept so Continue, called later from the UI, knows whether at least one star was earned.
        currentStars = stars;

        for (int t = 0; t < starsToggle.Count; t++)
        {
            // Toggle t is on when t < stars, so two stars ticks toggles 0 and 1.
            starsToggle[t].isOn = t < stars;
        }
    }

    public void Continue()
    {
        // With zero stars the duplicate-reward offer is skipped and the Menu scene loads directly.
        if (currentStars >= 1)
        {
            duplicateRewardPanel.SetActive(true);
        }
        else
        {
            SceneManager.LoadScene("Menu");
        }
    }

    public void ApplyStats()
    {
        StatsSetter.SetStats();
    }
}
