/*
 * Grants coinsRewards coins after a rewarded video it requested, using the shared
 * GuiManager.videoRequester claim to ignore rewards meant for other scripts, then hides its own
 * object.
 */
using UnityEngine;
public class MoreCoins : MonoBehaviour
{
	bool active
	{
		get { return GuiManager.videoRequester == (object)this; }
		set { GuiManager.videoRequester = value ? this : null; }
	}

	public int coinsRewards = 200;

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
		AnalyticsManager.instance.SendEvent("VideoReward","More Coins",string.Empty,-1);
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

		GuiManager.coins += coinsRewards;
		gameObject.SetActive(false);
	}
}
