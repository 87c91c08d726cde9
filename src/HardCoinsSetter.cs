/*
 * Shows GuiManager.hardCoins in this Text; on each hard-coin change it reveals the gain in
 * extraCoins and updates the total half a second later.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class HardCoinsSetter : MonoBehaviour
{
    public Text extraCoins;

    Text myText;

    void Awake()
    {
        myText = GetComponent<Text>();
    }

    void OnEnable()
    {
        Set();

        GuiManager.OnChangeHardCoins += SetValue;
    }

    void OnDisable()
    {
        GuiManager.OnChangeHardCoins -= SetValue;
    }

    void SetValue()
    {
        // The gain is measured against the number still displayed, so 10 shown and 25 held reads
        // "+ 15".
        extraCoins.text = "+ " + (GuiManager.hardCoins - System.Convert.ToInt32(myText.text)).ToString();

        extraCoins.gameObject.SetActive(true);

        Invoke("Set", 0.5f);
    }

    void Set()
    {
        myText.text = GuiManager.hardCoins.ToString();
    }
}
