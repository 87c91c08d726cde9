/*
 * On Start, acts by object name. A "CircuitName" text shows the stored "TrackName" string, and an
 * object named "RacerNameV3 (Clone)" is moved to world height 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIAux : MonoBehaviour
{
	private void Start()
	{
		if (base.transform.name == "CircuitName")
		{
			base.GetComponent<Text>().text = PlayerPrefs.GetString("TrackName");
		}
		if (base.name == "RacerNameV3 (Clone)")
		{
			Vector3 position = base.transform.position;
			position.y = 2f;
			base.transform.position = position;
		}
	}
}
