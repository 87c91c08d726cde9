/*
 * Refills gas after a rewarded video it requested, ignoring rewards claimed by other scripts
 * through GuiManager.videoRequester, then hides its own object.
 */
using UnityEngine;
public class MoreGas : MonoBehaviour
{
	bool active
	{
		get { return GuiManager.videoRequester == (object)this; }
		set { GuiManager.videoRequester = value ? this : null; }
	}



	void OnEnable ()
	{
		Adman.OnGetReward += GetVideoReward;
	}

	void OnDisable ()
	{
		Adman.OnGetReward -= GetVideoReward;
	}

	public void ButtonVideoReward ()
	{
		AnalyticsManager.instance.SendEvent("VideoReward","More Gas",string.Empty,-1);
		if (!Adman.instance.CheckRewardedAdIsReady())
			return;

		active = true;

		Adman.instance.ShowRewardedAd();
	}

	void GetVideoReward ()
	{
		if (!active)
			return;

		active = false;

		// Sets rather than adds, so the tank ends full whatever was left in it.
		GuiManager.gasAmount = GuiManager.maxGasAmount;
		gameObject.SetActive(false);
		
	}
}
