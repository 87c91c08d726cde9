/*
 * Each frame, holds this object's X rotation at -90 degrees while copying the wheel's world Y and
 * Z angles.
 */
using UnityEngine;

public class CopyRotation : MonoBehaviour
{
	public GameObject wheel;

	private void Update()
	{
		base.gameObject.transform.eulerAngles = new Vector3(-90f, this.wheel.transform.eulerAngles.y, this.wheel.transform.eulerAngles.z);
	}
}
