/*
 * Applies the saved control scheme by activating one of three control objects. The scheme is
 * "TypeControl" in PlayerPrefs: 0 for tilt, 1 for touch, 2 for normal, with touch as the default.
 * On a GameObject named "Race Panel" it only swaps the objects. Elsewhere it also gives the chosen
 * button the red sprite and the others blue, saves the choice, and sends an analytics event for
 * tilt and normal.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlSelection : MonoBehaviour
{
	public GameObject tilt;

	public GameObject touch;

	public GameObject normal;

	public GameObject tiltBtn;

	public GameObject touchBtn;

	public GameObject normalBtn;

	public Sprite blue;

	public Sprite red;

	private int control;

	private void Start()
	{
		this.control = PlayerPrefs.GetInt("TypeControl", 1);
		// The object's name picks the mode, separating the race UI from the selection menu.
		if (base.gameObject.name == "Race Panel")
		{
			// Values outside 0 to 2 match none of these checks and leave every object as it is.
			if (this.control == 0)
			{
				this.TiltRace();
			}
			if (this.control == 1)
			{
				this.TouchRace();
			}
			if (this.control == 2)
			{
				this.NormalRace();
			}
		}
		else
		{
			if (this.control == 0)
			{
				this.Tilt();
			}
			if (this.control == 1)
			{
				this.Touch();
			}
			if (this.control == 2)
			{
				this.Normal();
			}
		}
	}

	private void TiltRace()
	{
		this.tilt.SetActive(true);
		this.touch.SetActive(false);
		this.normal.SetActive(false);
	}

	private void TouchRace()
	{
		this.tilt.SetActive(false);
		this.touch.SetActive(true);
		this.normal.SetActive(false);
	}

	private void NormalRace()
	{
		this.tilt.SetActive(false);
		this.touch.SetActive(false);
		this.normal.SetActive(true);
	}

	public void Tilt()
	{
		this.tilt.SetActive(true);
		this.touch.SetActive(false);
		this.normal.SetActive(false);
		this.tiltBtn.GetComponent<Image>().sprite = this.red;
		this.touchBtn.GetComponent<Image>().sprite = this.blue;
		this.normalBtn.GetComponent<Image>().sprite = this.blue;
		PlayerPrefs.SetInt("TypeControl", 0);
		AnalyticsManager.instance.SendEvent("ControlType", "Tilt", string.Empty, -1);
	}

	public void Touch()
	{
		this.tilt.SetActive(false);
		this.touch.SetActive(true);
		this.normal.SetActive(false);
		this.tiltBtn.GetComponent<Image>().sprite = this.blue;
		this.touchBtn.GetComponent<Image>().sprite = this.red;
		this.normalBtn.GetComponent<Image>().sprite = this.blue;
		// Unlike Tilt and Normal, selecting touch sends no analytics event.
		PlayerPrefs.SetInt("TypeControl", 1);
	}

	public void Normal()
	{
		this.tilt.SetActive(false);
		this.touch.SetActive(false);
		this.normal.SetActive(true);
		this.tiltBtn.GetComponent<Image>().sprite = this.blue;
		this.touchBtn.GetComponent<Image>().sprite = this.blue;
		this.normalBtn.GetComponent<Image>().sprite = this.red;
		PlayerPrefs.SetInt("TypeControl", 2);
		// The normal scheme is reported to analytics under the label "Joystick".
		AnalyticsManager.instance.SendEvent("ControlType", "Joystick", string.Empty, -1);
	}
}
