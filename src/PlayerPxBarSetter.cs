/*
 * Fills this Image with progress toward the next level, playerPx over
 * GuiManager.CalculateRequirePx: 250 of 1000 fills a quarter. It refreshes on each px change.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PlayerPxBarSetter : MonoBehaviour
{
    Image myImg;

    void Awake()
    {
        myImg = GetComponent<Image>();
    }

    void OnEnable()
    {
        SetValue();

        GuiManager.OnChangePlayerPx += SetValue;
    }

    void OnDisable()
    {
        GuiManager.OnChangePlayerPx -= SetValue;
    }

    void SetValue()
    {
        myImg.fillAmount = (float)GuiManager.playerPx / GuiManager.CalculateRequirePx();
    }
}
