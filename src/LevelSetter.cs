/*
 * Draws one stage entry from its StageInfo: name, earned stars and icon tint. A locked stage shows
 * "????", a grey icon and no stars. Clicking an unlocked stage's icon hands it to SeasonSetter and
 * opens its popup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LevelSetter : MonoBehaviour
{
    public StageInfo level;

    [Header("UI References")]

    public Text levelName;
    public List<Toggle> starsToggle;
    public Image icon;


    void Awake()
    {
        icon.GetComponent<Button>().onClick.AddListener(LevelButton);
    }

    void OnEnable()
    {
        SetSkin();
    }

    void SetSkin()
    {
        levelName.text = level.unlocked ? level.stageName : "????";
        // Hiding the first toggle's parent hides the whole star row, so the toggles are expected
        // to share one parent.
        starsToggle[0].transform.parent.gameObject.SetActive(level.unlocked);

        SetStars();

        icon.color = level.unlocked ? Color.white : Color.grey;
    }

    void SetStars()
    {
        for (int t = 0; t < starsToggle.Count; t++)
        {
            // With starAmount 2, toggles 0 and 1 are on and the rest are off.
            starsToggle[t].isOn = t < level.starAmount;
        }
    }

    public void LevelButton()
    {
        if (!level.unlocked)
        {
            return;
        }

        SeasonSetter.currentLevel = level;
        SeasonSetter.OpenPopup();
    }
}
