/*
 * Shows experience as playerPx/required text, such as 250/1000. The requirement is recomputed on
 * every refresh, triggered on enable and on each px change.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PlayerPxSetter : MonoBehaviour
{
    Text myText;

    void Awake()
    {
        myText = GetComponent<Text>();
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
        myText.text = GuiManager.playerPx + "/" + GuiManager.CalculateRequirePx();
    }
}
