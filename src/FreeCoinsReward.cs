/*
 * Offers two coin rewards. One is a rewarded video, claimed through the shared
 * GuiManager.videoRequester slot and paid on Adman's reward event. The other is a free claim,
 * blocked by a persisted waiting flag until the ClockManager on the same object raises
 * OnFinishWait. Both add to GuiManager.coins and fill the shared popup. The free claim restarts
 * the clock, sets the flag and schedules a local notification, and EndWait clears the flag and
 * cancels that notification.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeCoinsReward : MonoBehaviour
{
	/// <summary>
	/// True only while this component owns the pending rewarded ad; setting it false empties the
	/// shared slot.
	/// </summary>
	bool active
	{
		get { return GuiManager.videoRequester == (object)this; }
		set { GuiManager.videoRequester = value ? this : null; }
	}

	[Header("UI References")]
	public Button buttonVideoReward;
	public Text coinsVideoText;
	public Button buttonFreeReward;
	public Text coinsFreeText;
	public Text timeText;
	ClockManager clock;

    //PopUpCoins
    public GameObject getCoinsPopUp;
    public Button buttonVideoRewardPopUp;
    public Text coinsGetText;
    public Text msgText;
	
	[Header("Setup")]
	public int coinsVideoAmount = 200;
	public int coinsFreeAmount = 50;

	/// <summary>
	/// Persisted, so the cooldown survives restarts; SetSkin shows the timer panel only while this
	/// is true.
	/// </summary>
	public bool waiting
	{
		get { return SerializationManager.ReadFileBool ("FreeCoinsReward_waiting", false); }
		set { SerializationManager.SaveFile ("FreeCoinsReward_waiting", value); }
	}

	void Awake()
	{
		clock = GetComponent<ClockManager>();

		buttonVideoReward.onClick.AddListener(ButtonVideoReward);
		buttonFreeReward.onClick.AddListener(ButtonFreeReward);
        
        buttonVideoRewardPopUp.onClick.AddListener(ButtonVideoReward);
	}

	void OnEnable ()
	{
		SetSkin();
		Adman.OnGetReward += GetVideoReward;
		clock.OnFinishWait += EndWait;
	}

	void OnDisable ()
	{
		Adman.OnGetReward -= GetVideoReward;
		clock.OnFinishWait -= EndWait;
	}

	void SetSkin ()
	{
		coinsVideoText.text = coinsVideoAmount + " COINS";
		coinsFreeText.text = coinsFreeAmount + " COINS";
		timeText.transform.parent.gameObject.SetActive(waiting);
	}

	void ButtonVideoReward ()
	{
		AnalyticsManager.instance.SendEvent("VideoReward","Free Coins",string.Empty,-1);

		if (!Adman.instance.CheckRewardedAdIsReady())
			return;

		// Claimed only after the ready check, so a request that cannot show leaves any other
		// requester's claim in place.
		active = true;

		Adman.instance.ShowRewardedAd();
	}

	void GetVideoReward ()
	{
		// Adman raises one reward event for every listener, so this guard stops coins being
		// granted for another script's video.
		if (!active)
			return;

		active = false;

		GuiManager.coins += coinsVideoAmount;

        //activa el popup indicando la cantidad de monedas obtenidas
        msgText.text = "Watch another video to get more coins";
        coinsGetText.text = coinsVideoAmount + " COINS";
        getCoinsPopUp.SetActive(true);
	}
	void ButtonFreeReward ()
	{
		if (waiting)
			return;

		GuiManager.coins += coinsFreeAmount;

        //activa el popup indicando la cantidad de monedas obtenidas
        msgText.text = "Come back in an hour to get more coins or watch a video";
        coinsGetText.text = coinsFreeAmount + " COINS";
        getCoinsPopUp.SetActive(true);

        clock.RestartTime();
		waiting = true;
		SetSkin();

		NotificationsManager.CreateNotification
		(
			"freeCoins", 
			"Coins Reaward Available", 
			"Enter to collect your reward.",
			60*60+5
		);
	}
	
	void EndWait ()
	{
		waiting = false;
		SetSkin();

		NotificationsManager.CancelNotification("freeCoins");
	}
	
	void Update ()
	{
		if (!timeText.transform.parent.gameObject.activeSelf)
			return;

		timeText.text = clock.GetCurrentTime(false);
	}
}
