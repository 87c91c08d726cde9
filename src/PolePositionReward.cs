/*
 * Offers a rewarded video whose reward sets the static poleReward flag; the flag is cleared each
 * time this object is enabled.
 */
using UnityEngine;

public class PolePositionReward : MonoBehaviour
{
	public delegate void EventHandler();
	public static event EventHandler OnLoadLevel;
	public static void NotifyLoadLevel()
	{
		if (OnLoadLevel != null)
		{
			OnLoadLevel();
		}
	}
	void OnEnable ()
	{
		poleReward = false;
		Adman.OnGetReward += GetReward;
	}

	/// <summary>
	/// Fires OnLoadLevel whenever the object is disabled, including the SetActive(false) after a
	/// reward, so listeners see poleReward already set.
	/// </summary>
	void OnDisable ()
	{
		Adman.OnGetReward -= GetReward;
		NotifyLoadLevel();
	}

	bool active
	{
		get { return GuiManager.videoRequester == (object)this; }
		set { GuiManager.videoRequester = value ? this : null; }
	}

	public void ShowVideoReward ()
	{
		AnalyticsManager.instance.SendEvent("VideoReward","PolePosition",string.Empty,-1);
		if (!Adman.instance.CheckRewardedAdIsReady())
			return;

		active = true;

		Adman.instance.ShowRewardedAd();
	}

	void GetReward ()
	{
		if (!active)
			return;

		active = false;

		poleReward = true;

		gameObject.SetActive(false);
	}
	
	public static bool poleReward = false;
}
