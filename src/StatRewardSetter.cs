/*
 * Offers a rewarded video that grants a maximum boost for one stat, recorded in the static
 * maxAccel, maxBrakes and maxSpeed flags. Pressing the button marks this instance as GuiManager's
 * video requester and shows the ad. When Adman raises OnGetReward, only the instance that made the
 * request sets its flag, clears the request and opens the reward panel. Awake resets all three
 * flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatRewardSetter : MonoBehaviour
{
	public UpgradeManager.stats stat;
	
    public static bool maxAccel = false;
    public static bool maxBrakes;
    public static bool maxSpeed;

    [Header("UI References")]
	public Text label;
	public Image icon;
	public Button button;

    public GameObject rewardPanel;
    public Text rewardLabel;
    public Image rewardIcon;

    bool active
    {
        // Compared by reference, so several setters can listen to OnGetReward while only the one
        // that started the video claims the reward.
        get { return GuiManager.videoRequester == (object)this; }
        set { GuiManager.videoRequester = value ? this : null; }
    }


    void Awake()
	{
        maxAccel = false;
        maxBrakes = false;
        maxSpeed = false;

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
		label.text = stat.ToString();
        string _name = stat.ToString().ToLower();
        // Capitalizes the first letter, so ACCEL gives Accel. Replace acts on every occurrence of
        // that letter, which in these three names appears only at the start.
        _name = _name.Replace(_name[0].ToString(), _name[0].ToString().ToUpper());
        icon.sprite = Resources.Load<Sprite>("UIReferences/" + _name);
	}

    void SetRewardSkin()
    {
        rewardLabel.text = stat.ToString();
        string _name = stat.ToString().ToLower();
        _name = _name.Replace(_name[0].ToString(), _name[0].ToString().ToUpper());
        rewardIcon.sprite = Resources.Load<Sprite>("UIReferences/" + _name);

        rewardPanel.SetActive(true);
    }
	
	void ButtonVideoReward()
	{

        // Sent before the readiness check, so it is logged even when no ad is shown.
        AnalyticsManager.instance.SendEvent("VideoReward", "Power Boost", stat.ToString());

        if (!Adman.instance.CheckRewardedAdIsReady())
        {
            return;
        }

        active = true;

        Adman.instance.ShowRewardedAd();
    }

    void GetVideoReward()
    {
        // Rewards started by another instance are ignored here.
        if (!active)
            return;
        else
            active = false;

        switch (stat)
        {
            case UpgradeManager.stats.ACCEL:
                maxAccel = true;
                break;
            case UpgradeManager.stats.BRAKES:
                maxBrakes = true;
                break;
            case UpgradeManager.stats.SPEED:
                maxSpeed = true;
                break;
        }

        SetRewardSkin();

        
    }

}
