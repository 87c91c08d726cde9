/*
 * Keeps this Image's fill at the gas fraction from GuiManager, refreshed on enable and on each
 * gas-change event: 3 of 5 fills 0.6.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GasBarSetter : MonoBehaviour
{
    Image myImg;

    void Awake()
    {
        myImg = GetComponent<Image>();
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
        myImg.fillAmount = (float)GuiManager.gasAmount / GuiManager.maxGasAmount;
    }
}
