using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A purchase paid with several rewarded videos. The count of videos watched is saved per id, and
/// OnCompletePurchase fires once it reaches maxAmount.
/// </summary>
public class VideoPurchase : MonoBehaviour
{
	public string id;
	public int maxAmount;

	public delegate void EventHandlerId(string _id);
	public static event EventHandlerId OnCompletePurchase;

	/// <summary>
	/// The id of the purchase that asked for the ad being shown, since every instance gets the
	/// shared reward event.
	/// </summary>
	static string requestedId
	{
		get { return GuiManager.videoRequester as string; }
		set { GuiManager.videoRequester = value; }
	}

	Text amountText;

	int amount
	{
		get { return SerializationManager.ReadFileInt("videoPurchase_" + id, 0); }
		set { SerializationManager.SaveFile("videoPurchase_" + id, value); }
	}

	void OnEnable ()
	{
		Adman.OnGetReward += GetVideoReward;
	}

	void OnDisable ()
	{
		Adman.OnGetReward -= GetVideoReward;
	}

	public void SetSkin (Text label)
	{
		amountText = label;
		label.text = amount + "/" + maxAmount;
	}

	public static void ShowVideo (string _id)
	{
		if (!Adman.instance.CheckRewardedAdIsReady())
			return;

		requestedId = _id;

		Adman.instance.ShowRewardedAd();
	}

	void GetVideoReward ()
	{
		if (requestedId != id)
			return;

		requestedId = string.Empty;
		amount++;

		if (amountText != null)
			SetSkin(amountText);

		if (amount >= maxAmount && OnCompletePurchase != null)
			OnCompletePurchase(id);
	}
}
