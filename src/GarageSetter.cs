/*
 * Drives the garage screen for the car selected in CarSelection. SetSkin runs on each car change
 * or completed upgrade. For a locked car it lists the unlock options; for an unlocked car it sets
 * each upgrade button from UpgradeManager's single running upgrade, identified by carId and stat.
 * The stat buttons either open an upgrade popup or finish the stat already in progress, and Update
 * keeps that upgrade's timer and finish price live. Coins, hard coins, a rewarded ad or a
 * completed video purchase all unlock through the same notify-and-redraw path.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class GarageSetter : MonoBehaviour
{
    [Header("UI References")]

    public Text carName;
    public Text carIndex;
	/// <summary>
	/// Awake wires index 0 to speed, 1 to brakes and 2 to accel, and SetSkin and Update compare
	/// these indexes with (int)UpgradeManager.stat, so the lists must keep that order.
	/// </summary>
	public List<Button> upgradeButtons;
	public List<Text> upgradeTexts;
	public List<Text>timeTexts;
	public List<Text>priceTexts;
	public List<Image> priceIcons;

	public  Button unlockVideo;
	public  Button unlockCoins;
	public  Button unlockHardCoins;
	public  Button unlockVideoPurchase;
	public  GameObject unlockInAppPurchase;
	public  Text priceInCoins;
	public  Text priceInHardCoins;
	public  Text priceInVideos;

	[Header("UI Stats")]

	public List<Image>barStatsBase;
	public List<Image>barStatsUpgrade;
	public List<Slider>barStatsLimit;

	[Header("UI Upgrade PopUp")]

	public GameObject upgradePopUp;
	public Text upgradeName;
	public Text upgradeDescription;
	public Image upgradeIcon;
	public Text upgradeType;
	public Text upgradeValue;
	public Text upgradeExtraValue;
	public Text upgradeTime;
	public Button upgradeButton;
	public Text upgradePrice;

    public ClockManager clock;

	/// <summary>
	/// Same shared-requester flag as in DuplicateRewardSetter, letting this screen tell its own ad
	/// reward from rewards requested elsewhere.
	/// </summary>
	bool active
	{
		get { return GuiManager.videoRequester == (object)this; }
		set { GuiManager.videoRequester = value ? this : null; }
	}

    void Awake()
    {
        // Indexes past 2 get no listener.
        for (int b = 0; b < upgradeButtons.Count; b++)
        {
            switch (b)
            {
                case 0:
                    upgradeButtons[b].onClick.AddListener(OpenUpgradeSpeed);
                    break;
                case 1:
                    upgradeButtons[b].onClick.AddListener(OpenUpgradeBrakes);
                    break;
                case 2:
                    upgradeButtons[b].onClick.AddListener(OpenUpgradeAccel);
                    break;
            }
        }

		unlockVideo.onClick.AddListener(UnlockByVideo);
		unlockCoins.onClick.AddListener(UnlockByCoins);
		unlockHardCoins.onClick.AddListener(UnlockByHardCoins);
		unlockVideoPurchase.onClick.AddListener(UnlockByPurchaseVideo);
	}

    void OnEnable()
    {
		CarSelection.OnChangeCar += SetSkin;
        UpgradeManager.OnCompleteUpgrade += SetSkin;

		// GetUnlockReward is subscribed in two overloads: the parameterless one to ad rewards, the
		// string one to video-purchase completions.
		Adman.OnGetReward += GetUnlockReward;
		VideoPurchase.OnCompletePurchase += GetUnlockReward;
    }

    void OnDisable()
    {
		CarSelection.OnChangeCar -= SetSkin;
        UpgradeManager.OnCompleteUpgrade -= SetSkin;

		Adman.OnGetReward -= GetUnlockReward;
		VideoPurchase.OnCompletePurchase -= GetUnlockReward;
    }

    void Start()
    {
        // Raising the car-change event here makes SetSkin draw the starting car through the same
        // path as any later car change.
        CarSelection.NotifyChangeCar();
    }

	public void SetSkin()
    {
		ItemInfo itemInfo = CarSelection.instance.GetItemByIndex(CarSelection.instance.currentIndex);
		VideoPurchase videoPurchase = CarSelection.instance.cars[CarSelection.instance.currentIndex].GetComponent<VideoPurchase>();

        carName.text = itemInfo.itemName;
        // The counter is 1-based, so the third of eight cars reads 3/8.
        carIndex.text = (CarSelection.instance.GetIndexByItem(itemInfo) + 1) + "/" + CarSelection.instance.cars.Count;

		// The unlock group and the upgrade buttons are shown for opposite values of
		// itemInfo.unlocked, so exactly one group is visible.
		unlockCoins.transform.parent.gameObject.SetActive(!itemInfo.unlocked);

		foreach(Button button in upgradeButtons)
			button.transform.parent.gameObject.SetActive(itemInfo.unlocked);

		// DrawStats runs for locked and unlocked cars alike, before the early return below.
		DrawStats();

		if (!itemInfo.unlocked)
		{
			priceInCoins.text = itemInfo.priceInCoins.ToString();
			priceInHardCoins.text = itemInfo.priceInHardCoins.ToString();
			videoPurchase.maxAmount = itemInfo.priceInVideos;
			videoPurchase.SetSkin(priceInVideos);

			// All four unlock buttons are hidden first, then re-shown only for the modes in
			// itemInfo.unlockBy; duplicate modes just re-show the same button.
			unlockCoins.gameObject.SetActive(false);
			unlockHardCoins.gameObject.SetActive(false);
			unlockVideo.gameObject.SetActive(false);
			unlockVideoPurchase.gameObject.SetActive(false);

			foreach (ItemInfo.unlockModes unModes in itemInfo.unlockBy)
			{
				if (unModes == ItemInfo.unlockModes.softCoins)
				{
					unlockCoins.gameObject.SetActive(true);
				}

				if (unModes == ItemInfo.unlockModes.hardCoins)
				{
					unlockHardCoins.gameObject.SetActive(true);
				}

				if (unModes == ItemInfo.unlockModes.videoReward)
				{
					unlockVideo.gameObject.SetActive(true);
				}

				if (unModes == ItemInfo.unlockModes.videoPurchase)
				{
					unlockVideoPurchase.gameObject.SetActive(true);
				}
			}

			// The in-app purchase option appears only when the car lists no unlock modes.
			unlockInAppPurchase.SetActive(itemInfo.unlockBy == null || itemInfo.unlockBy.Count <= 0);

			// Locked cars stop here, so the upgrade button states below are only set for unlocked
			// cars.
			return;
		}

		for (int b = 0; b < upgradeTexts.Count; b++)
        {
			// Each button gets one of four states. With no upgrade running it shows UPGRADE, and
			// while another car is upgrading it shows NO AVAILABLE. The stat in progress shows
			// FINISH NOW with its price, and this car's other stats show DISABLED.
			if (UpgradeManager.carId == string.Empty)
			{
				upgradeButtons[b].GetComponent<Image>().sprite = Resources.Load<Sprite>("UIReferences/ButtonGood");
				upgradeTexts[b].text = "UPGRADE";

				timeTexts[b].transform.parent.gameObject.SetActive(false);
				priceTexts[b].transform.parent.gameObject.SetActive(false);
			}
			else if(itemInfo.id != UpgradeManager.carId)
			{
				upgradeButtons[b].GetComponent<Image>().sprite = Resources.Load<Sprite>("UIReferences/ButtonBad");
				upgradeTexts[b].text = "NO AVAILABLE";

				timeTexts[b].transform.parent.gameObject.SetActive(false);
				priceTexts[b].transform.parent.gameObject.SetActive(false);
			}
			else if (b == (int)UpgradeManager.stat)
            {
                upgradeButtons[b].GetComponent<Image>().sprite = Resources.Load<Sprite>("UIReferences/ButtonBad");
                upgradeTexts[b].text = "FINISH NOW";

				timeTexts[b].transform.parent.gameObject.SetActive(true);
				priceTexts[b].transform.parent.gameObject.SetActive(true);

                priceTexts[b].text = UpgradeManager.instance.GetCurrentFinishPrice().ToString();
            }
            else
            {
                upgradeButtons[b].GetComponent<Image>().sprite = Resources.Load<Sprite>("UIReferences/ButtonBad");
                upgradeTexts[b].text = "DISABLED";

				timeTexts[b].transform.parent.gameObject.SetActive(false);
				priceTexts[b].transform.parent.gameObject.SetActive(false);
            }
        }
    }

	void DrawStats()
	{
		ItemInfo itemInfo = CarSelection.instance.GetItemByIndex(CarSelection.instance.currentIndex);

		for (int t = 0; t < barStatsBase.Count; t++)
		{
			switch (t)
			{
				case 0:
					// Each bar is the stat over 600, so a base speed of 300 fills half the bar;
					// the slider places the total on the same scale.
					barStatsBase [t].fillAmount = (float)itemInfo.speed / 600;
					barStatsUpgrade [t].fillAmount = (float)itemInfo.GetCurrentSpeed() / 600;
					barStatsLimit [t].value = (float)itemInfo.GetTotalSpeed() / 600;
					break;
				case 1:
					barStatsBase [t].fillAmount = (float)itemInfo.brakes / 600;
					barStatsUpgrade [t].fillAmount = (float)itemInfo.GetCurrentBrakes() / 600;
					barStatsLimit [t].value = (float)itemInfo.GetTotalBrakes() / 600;
					break;
				case 2:
					barStatsBase [t].fillAmount = (float)itemInfo.accel / 600;
					barStatsUpgrade [t].fillAmount = (float)itemInfo.GetCurrentAccel() / 600;
					barStatsLimit [t].value = (float)itemInfo.GetTotalAccel() / 600;
					break;
			}
		}
	}

    void OpenUpgradeSpeed()
    {
        ItemInfo itemInfo = CarSelection.instance.GetItemByIndex(CarSelection.instance.currentIndex);

        // Pressing the button of the stat already upgrading on this car finishes it at once
        // instead of opening the popup.
        if (UpgradeManager.carId==itemInfo.id && UpgradeManager.stat==UpgradeManager.stats.SPEED)
        {
            UpgradeManager.instance.FinishUpgrade();
            return;
        }

        // The popup describes the next level, so the upgrade, time and price tables are all read
        // at speedLevel + 1 and must have an entry there: at level 2, entry 3.
        upgradeName.text = itemInfo.speedName + " - Lv: " + itemInfo.speedLevel;
        upgradeDescription.text = itemInfo.speedDescription;
        upgradeIcon.sprite = Resources.Load<Sprite>("UIReferences/Speed");
        upgradeType.text = "SPEED";
        upgradeValue.text = itemInfo.GetCurrentSpeed().ToString();

        //Esta es la que te va a subir ahora

        upgradeExtraValue.text = "+" + itemInfo.upgradeTable[itemInfo.speedLevel + 1];

        //Este es el tiempo que va a tardar

        TimeSpan time = new TimeSpan(0, 0, itemInfo.timeTable[itemInfo.speedLevel + 1]);
        // Hours, minutes and seconds are each padded to two digits, so 3725 seconds reads
        // 01:02:05.
        upgradeTime.text = (time.Hours<10?"0"+time.Hours:time.Hours.ToString()) + ":" + (time.Minutes < 10 ? "0" + time.Minutes : time.Minutes.ToString()) + ":" + (time.Seconds < 10 ? "0" + time.Seconds : time.Seconds.ToString());

        //Y el precio para terminar la actualizacion

        upgradePrice.text = itemInfo.priceTable[itemInfo.speedLevel + 1].ToString();

        // currentStat marks which stat the popup is for and is separate from UpgradeManager.stat,
        // which names the upgrade already running.
        UpgradeManager.currentStat = UpgradeManager.stats.SPEED;

        upgradePopUp.SetActive(true);
    }

    /// <summary>
    /// Same flow as OpenUpgradeSpeed, using the brakes fields, the brakesLevel index and the BRAKES
    /// stat.
    /// </summary>
    void OpenUpgradeBrakes()
    {
        ItemInfo itemInfo = CarSelection.instance.GetItemByIndex(CarSelection.instance.currentIndex);

        if (UpgradeManager.carId == itemInfo.id && UpgradeManager.stat == UpgradeManager.stats.BRAKES)
        {
            UpgradeManager.instance.FinishUpgrade();
            return;
        }

        upgradeName.text = itemInfo.brakesName + " - Lv: " + itemInfo.brakesLevel;
        upgradeDescription.text = itemInfo.brakesDescription;
        upgradeIcon.sprite = Resources.Load<Sprite>("UIReferences/Brakes");
        upgradeType.text = "BRAKES";
        upgradeValue.text = itemInfo.GetCurrentBrakes().ToString();

        //Esta es la que te va a subir ahora

        upgradeExtraValue.text = "+" + itemInfo.upgradeTable[itemInfo.brakesLevel + 1];

        //Este es el tiempo que va a tardar

        TimeSpan time = new TimeSpan(0, 0, itemInfo.timeTable[itemInfo.brakesLevel + 1]);
        upgradeTime.text = (time.Hours < 10 ? "0" + time.Hours : time.Hours.ToString()) + ":" + (time.Minutes < 10 ? "0" + time.Minutes : time.Minutes.ToString()) + ":" + (time.Seconds < 10 ? "0" + time.Seconds : time.Seconds.ToString());

        //Y el precio para terminar la actualizacion

        upgradePrice.text = itemInfo.priceTable[itemInfo.brakesLevel + 1].ToString();

        UpgradeManager.currentStat = UpgradeManager.stats.BRAKES;

        upgradePopUp.SetActive(true);
    }

    /// <summary>
    /// Same flow as OpenUpgradeSpeed, using the accel fields, the accelLevel index and the ACCEL
    /// stat.
    /// </summary>
    void OpenUpgradeAccel()
    {
        ItemInfo itemInfo = CarSelection.instance.GetItemByIndex(CarSelection.instance.currentIndex);

        if (UpgradeManager.carId == itemInfo.id && UpgradeManager.stat == UpgradeManager.stats.ACCEL)
        {
            UpgradeManager.instance.FinishUpgrade();
            return;
        }

        upgradeName.text = itemInfo.accelName + " - Lv: " + itemInfo.accelLevel;
        upgradeDescription.text = itemInfo.accelDescription;
        upgradeIcon.sprite = Resources.Load<Sprite>("UIReferences/Accel");
        upgradeType.text = "ACCEL";
        upgradeValue.text = itemInfo.GetCurrentAccel().ToString();

        //Esta es la que te va a subir ahora

        upgradeExtraValue.text = "+" + itemInfo.upgradeTable[itemInfo.accelLevel + 1];

        //Este es el tiempo que va a tardar

        TimeSpan time = new TimeSpan(0, 0, itemInfo.timeTable[itemInfo.accelLevel + 1]);
        upgradeTime.text = (time.Hours < 10 ? "0" + time.Hours : time.Hours.ToString()) + ":" + (time.Minutes < 10 ? "0" + time.Minutes : time.Minutes.ToString()) + ":" + (time.Seconds < 10 ? "0" + time.Seconds : time.Seconds.ToString());

        //Y el precio para terminar la actualizacion

        upgradePrice.text = itemInfo.priceTable[itemInfo.accelLevel + 1].ToString();

        UpgradeManager.currentStat = UpgradeManager.stats.ACCEL;

        upgradePopUp.SetActive(true);
    }

	void Update()
	{
        //Este seteo me viene muy bien para cuando estoy en la tienda y se me acaba una mejora pueda actualizar el cronometro

        if (UpgradeManager.carId==string.Empty)
        {
            return;
        }

        // Nothing refreshes while no upgrade runs or while the car on screen is not the one being
        // upgraded.
        ItemInfo itemInfo = CarSelection.instance.GetItemByIndex(CarSelection.instance.currentIndex);

        if(UpgradeManager.carId != itemInfo.id)
        {
            return;
        }

        // Only the time and price pair at the running stat's index is rewritten each frame, and
        // the loop stops there.
        for(int t=0; t<timeTexts.Count;t++)
        {
            if(t == (int)UpgradeManager.stat)
            {
                timeTexts[t].text = clock.GetCurrentTime();
                priceTexts[t].text = UpgradeManager.instance.GetCurrentFinishPrice().ToString();
                break;
            }
        }
	}

	void UnlockByCoins()
	{
		ItemInfo itemInfo = CarSelection.instance.GetItemByIndex(CarSelection.instance.currentIndex);
		int price = itemInfo.priceInCoins;

		// If the balance is short, the coin popup opens and nothing is spent or unlocked.
		if (GuiManager.coins < price)
		{
			PopUpManager.OpenCoins();
		}
		else
		{
			GuiManager.coins -= price;
			itemInfo.unlocked = true;

			// NotifyChangeCar already runs SetSkin through the OnEnable subscription, and Invoke
			// schedules one more SetSkin by name half a second later.
			CarSelection.NotifyChangeCar();

			Invoke("SetSkin", 0.5f);

			GameServicesManager.instance.ReportAchievement("firstcar");
		}
	}

	void UnlockByHardCoins()
	{
		ItemInfo itemInfo = CarSelection.instance.GetItemByIndex(CarSelection.instance.currentIndex);
		int price = itemInfo.priceInHardCoins;

		// Same as the coin unlock, checked against and paid from GuiManager.hardCoins.
		if (GuiManager.hardCoins < price)
		{
			PopUpManager.OpenHardCoins();
		}
		else
		{
			GuiManager.hardCoins -= price;
			itemInfo.unlocked = true;

			CarSelection.NotifyChangeCar();

			Invoke("SetSkin", 0.5f);

			GameServicesManager.instance.ReportAchievement("firstcar");
		}
	}

	void UnlockByVideo()
	{
		if (!Adman.instance.CheckRewardedAdIsReady())
		{
			return;
		}

		// Claiming the shared requester before the ad plays is what lets GetUnlockReward accept
		// the reward event.
		active = true;

		Adman.instance.ShowRewardedAd();
	}

	void GetUnlockReward()
	{
		// Rewards requested by other objects are ignored, and clearing the flag first means one ad
		// unlocks only once.
		if (!active)
			return;

		active = false;

		ItemInfo itemInfo = CarSelection.instance.GetItemByIndex(CarSelection.instance.currentIndex);

		itemInfo.unlocked = true;

		CarSelection.NotifyChangeCar();

		Invoke("SetSkin", 0.5f);

		GameServicesManager.instance.ReportAchievement("firstcar");
	}

	void UnlockByPurchaseVideo()
	{
		ItemInfo itemInfo = CarSelection.instance.GetItemByIndex(CarSelection.instance.currentIndex);

		// The car's id is passed as the purchase id, and the string overload of GetUnlockReward
		// matches completions against it.
		VideoPurchase.ShowVideo(itemInfo.id);
	}

	void GetUnlockReward(string purchaseId)
	{
		VideoPurchase videoPurchase = CarSelection.instance.cars[CarSelection.instance.currentIndex].GetComponent<VideoPurchase>();

		// Completions for any video purchase other than the current car's are ignored.
		if (videoPurchase.id != purchaseId)
		{
			return;
		}

		// Claiming the requester here lets the ad-reward unlock path run for a finished video
		// purchase.
		active = true;
		GetUnlockReward();
	}
}
