using UnityEngine;
using RGSK;

public class TurnNeck : MonoBehaviour
{
	private Car_Controller mc;

	private float maxTurn = 25f;

	private void Awake()
	{
		this.mc = base.transform.root.gameObject.GetComponent<Car_Controller>();
	}

	private void Update()
	{
		// The front left wheel steer angle is limited to plus or minus 25 degrees and is used as
		// the neck's Y angle.
		float x = Mathf.Clamp(this.mc.FL_WheelCollider.steerAngle, -this.maxTurn, this.maxTurn);
		base.transform.localEulerAngles = new Vector3(base.transform.localEulerAngles.x, x, base.transform.localEulerAngles.z);
	}
}
