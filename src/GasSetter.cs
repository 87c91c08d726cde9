/*
 * Shows gas as current/maximum text, such as 3/5, set on enable and again whenever GuiManager
 * raises its gas-change event.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GasSetter : MonoBehaviour
{
    Text myText;

    void Awake()
    {
        myText = GetComponent<Text>();
    }

    void OnEnable()
    {
        SetValue();

        GuiManager.OnChangeGas += SetValue;
    }

    void OnDisable()
    {
        GuiManager.OnChangeGas -= SetValue;
    }

    void SetValue()
    {
        myText.text = GuiManager.gasAmount + "/" + GuiManager.maxGasAmount;
    }
}
