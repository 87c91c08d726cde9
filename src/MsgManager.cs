using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a message to the player on its panel. Like PopUpManager's, the static delegate reaches only
/// the managers that are enabled at the moment.
/// </summary>
public class MsgManager : MonoBehaviour
{
	public delegate void Delegator(string msg);
	public GameObject msgPanel;
	public Text msgText;
	public static Delegator SendMsg;

	void OnEnable ()
	{
		SendMsg += ShowMsg;
	}

	void OnDisable ()
	{
		SendMsg -= ShowMsg;
	}

	void ShowMsg (string msg)
	{
		msgText.text = msg;
		msgPanel.SetActive(true);
	}
}
