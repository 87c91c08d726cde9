/*
 * Shows GuiManager.coins in this Text; on each coin-change event it first reveals the gain in
 * extraCoins, then updates the total half a second later.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CoinsSetter : MonoBehaviour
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

        GuiManager.OnChangeCoins += SetValue;
    }

    void OnDisable()
    {
        GuiManager.OnChangeCoins -= SetValue;
    }

    void SetValue()
    {
         // The gain is measured against the number still displayed: 150 shown and 200 in
         // GuiManager reads "+ 50". Set runs only after the delay, and Invoke finds it by name.
         extraCoins.text = "+ " + (GuiManager.coins - System.Convert.ToInt32(myText.text)).ToString();

         extraCoins.gameObject.SetActive(true);
         
         Invoke("Set", 0.5f);
    }

    void Set()
    {
        myText.text = GuiManager.coins.ToString();
    }
}
