/*
 * Hides this pop-up at start once Close has stored "ClosedPopUp" as 1 in PlayerPrefs, so it shows
 * only until it is first dismissed.
 */
using UnityEngine;

public class CheckControlPopUp : MonoBehaviour
{
	private void Start()
	{
		if (PlayerPrefs.GetInt("ClosedPopUp", 0) == 1)
		{
			base.gameObject.SetActive(false);
		}
	}

	public void Close()
	{
		PlayerPrefs.SetInt("ClosedPopUp", 1);
		base.gameObject.SetActive(false);
	}
}
