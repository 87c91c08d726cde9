/*
 * On Awake, wires the Button on this object, if there is one, to open the url field with
 * Application.OpenURL.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoToURL : MonoBehaviour
{
	private Button button;

	public string url;

	private void Awake()
	{
		this.button = base.GetComponent<Button>();
		if (this.button != null)
		{
			this.button.onClick.AddListener(new UnityEngine.Events.UnityAction(this.PolicyPrivacy));
		}
	}

	public void PolicyPrivacy()
	{
		Application.OpenURL(this.url);
	}
}
