/*
 * Mirrors GuiManager.playerLevel into this Text, set on enable and again on each player-level
 * change event until disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PlayerLevelSetter : MonoBehaviour
{
    Text myText;

    void Awake()
    {
        myText = GetComponent<Text>();
    }

    void OnEnable()
    {
        SetValue();

        GuiManager.OnChangePlayerLevel += SetValue;
    }

    void OnDisable()
    {
        GuiManager.OnChangePlayerLevel -= SetValue;
    }

    void SetValue()
    {
        myText.text = GuiManager.playerLevel.ToString();
    }
}
