/*
 * Each frame, sets this object's local Y angle to the root car's front-left wheel steer angle,
 * clamped to 25 degrees either way; a 40 degree steer gives 25.
 */
using UnityEngine;
using RGSK;

public class TurnNeck : MonoBehaviour
{
	private Car_Controller cc;

	private float maxTurn = 25f;

	private void Awake()
	{
		this.cc = base.transform.root.gameObject.GetComponent<Car_Controller>();
	}

	private void Update()
	{
		float turn = Mathf.Clamp(this.cc.FL_WheelCollider.steerAngle, -this.maxTurn, this.maxTurn);
		base.transform.localEulerAngles = new Vector3(base.transform.localEulerAngles.x, turn, base.transform.localEulerAngles.z);
	}
}
