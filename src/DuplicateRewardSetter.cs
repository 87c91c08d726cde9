/*
 * Offers a stage's coin or px reward again in exchange for rewarded ads. Clicking asks Adman for a
 * video and records this setter as GuiManager.videoRequester. When Adman raises its reward event,
 * only the setter that asked pays out, counts the video and redraws. After two videos the offer
 * hides itself, and once this setter and its neighbour both reach two the Menu scene loads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class DuplicateRewardSetter : MonoBehaviour
{
    public rewardTypes rewardType;

    [Header("UI References")]
    public Text currentAmount;
    public Button button;

    public DuplicateRewardSetter neighbour;
    /// <summary>
    /// Ownership of the pending ad lives in the shared GuiManager.videoRequester, so every listener
    /// hears the reward event but only the requester answers it.
    /// </summary>
    bool active
    {
        get { return GuiManager.videoRequester == (object)this; }
        set { GuiManager.videoRequester = value ? this : null; }
    }

    [HideInInspector]
    public int amountOfVideos;

    public enum rewardTypes
    {
        px,
        coins
    };

    void Awake()
    {
        button.onClick.AddListener(ButtonVideoReward);
    }

    void OnEnable()
    {
        SetSkin();

        Adman.OnGetReward += GetVideoReward;
    }

    void OnDisable()
    {
        Adman.OnGetReward -= GetVideoReward;
    }

    void SetSkin()
    {
        // Before any video the label shows the base reward in white, taken from GuiManager's
        // quick-race values in a quick race and from the current stage otherwise.
        if (amountOfVideos <= 0)
        {
            if (rewardType == rewardTypes.coins)
            {
                currentAmount.text = !StageManager.isQuickRace ? StageManager.currentStage.coinsReward.ToString() : GuiManager.quickRaceCoins.ToString();
            }

            if (rewardType == rewardTypes.px)
            {
                currentAmount.text = !StageManager.isQuickRace ? StageManager.currentStage.pxReward.ToString() : GuiManager.quickRacePx.ToString();
            }

            currentAmount.color = Color.white;

        }
        else if (amountOfVideos == 1)
        {
            // After one video the label shows the next payout, twice the base, in green: a 50-coin
            // stage shows 100.
            int amount = 0;

            if (rewardType == rewardTypes.coins)
            {
                amount = !StageManager.isQuickRace ? StageManager.currentStage.coinsReward * 2 : GuiManager.quickRaceCoins * 2;
            }

            if (rewardType == rewardTypes.px)
            {
                amount = !StageManager.isQuickRace ? StageManager.currentStage.pxReward * 2 : GuiManager.quickRacePx * 2;
            }

            currentAmount.text = amount.ToString();
            currentAmount.color = Color.green;
        }
        else if (amountOfVideos >= 2)
        {
            gameObject.SetActive(false);
        }
    }

    void ButtonVideoReward()
    {
        // The analytics event is sent before the readiness check, so it is logged even when no ad
        // is ready; its last argument is the number of the video about to be watched.
        AnalyticsManager.instance.SendEvent("VideoReward", "Duplicate Reward", rewardType.ToString(), amountOfVideos + 1);

        if (!Adman.instance.CheckRewardedAdIsReady())
        {
            return;
        }

        active = true;

        Adman.instance.ShowRewardedAd();
    }

    void GetVideoReward()
    {
        if (!active)
        {
            return;
        }

        active = false;

        // Payout uses the incremented count, so the first video adds one times the base and the
        // second adds two times: 50 then 100 for a 50-coin stage.
        amountOfVideos++;

        switch (rewardType)
        {
            case rewardTypes.coins:
                GuiManager.coins += !StageManager.isQuickRace ? StageManager.currentStage.coinsReward * amountOfVideos : GuiManager.quickRaceCoins * amountOfVideos;
                break;

            case rewardTypes.px:
                GuiManager.playerPx += !StageManager.isQuickRace ? StageManager.currentStage.pxReward * amountOfVideos : GuiManager.quickRacePx * amountOfVideos;
                break;
        }

        // The menu loads only once both offers have each been used twice.
        if (amountOfVideos>=2 && neighbour.amountOfVideos>= 2)
        {
             SceneManager.LoadScene("Menu");
        }

        // Redrawing afterwards shows the doubled offer after one video, or deactivates this object
        // after two.
        SetSkin();
    }
}
