/*
 * Keeps a racer heading toward its next path node. A child Compass object created in Awake eases
 * its yaw toward the current node each frame. When isOut is set and the car's yaw differs from the
 * compass by more than angleRange, the car's yaw is eased toward it. This runs only during a race,
 * and only for AI-named objects or when the persisted isEnabled option is on.
 */
using UnityEngine;

public class WaypointSeeker : MonoBehaviour
{
	RGSK.Statistics _stats;
	Transform compass;
	public float currentAngle = 0;
	public float rotateSpeedCompass = 2;
	public float rotateSpeedCar = 3;
	[Range(0,360)]
	public float angleRange = 50;
	public bool isOut = false;
	public GameObject fx;

	public delegate void EventHandler();
	public static event EventHandler OnChangeMode;
	static void NotifyChangeMode()
	{
		if (OnChangeMode != null)
		{
			OnChangeMode();
		}
	}
	public static bool isEnabled
	{
		get { return SerializationManager.ReadFileBool ("isEnabled", true); }
		set { SerializationManager.SaveFile ("isEnabled", value); NotifyChangeMode(); }
	}
	void Awake ()
	{
		var compassGO = new GameObject("Compass");
		compass = compassGO.transform;
		compass.parent = gameObject.transform;
		compass.localPosition = Vector3.zero;
		_stats = GetComponent<RGSK.Statistics>();
	}
	void Update () 
	{
		if (!RGSK.RaceManager.instance.raceStarted || RGSK.RaceManager.instance.raceCompleted)
			return;
		if (_stats.path.Count <= 0 ||
		(!gameObject.name.Contains("AI") && !isEnabled))
			return;

		//Get direction
		Vector3 desiredDir = _stats.path[_stats.currentNodeNumber].transform.position - compass.position;
		Quaternion LookRot = Quaternion.LookRotation(desiredDir);
		// Lerp by Time.deltaTime * rotateSpeedCompass moves a fraction of the remaining turn each
		// frame, about 3% at 60 frames per second with speed 2. Only yaw is kept, so the compass
		// stays level.
		Vector3 desiredAngle = Quaternion.Lerp (compass.rotation, LookRot, Time.deltaTime * rotateSpeedCompass).eulerAngles;
		compass.rotation = Quaternion.Euler(0,desiredAngle.y,0);

		//Get difference between car angle and compass angle
		Vector3 angleCar = new Vector3(0,transform.eulerAngles.y,0);
		// Difference of Euler yaws wrapped to -180..180, so 350 and 10 are 20 degrees apart.
		currentAngle = Mathf.DeltaAngle(compass.eulerAngles.y, angleCar.y);
		if (Mathf.Abs(currentAngle) > angleRange && isOut)
		{
			//Adjust de angle
			Vector3 desiredAngleCar = Quaternion.Lerp (transform.rotation, compass.rotation, Time.deltaTime * rotateSpeedCar).eulerAngles;
			transform.rotation = Quaternion.Euler(0,desiredAngleCar.y,0);
		}

		if (fx != null)
			fx.SetActive(isOut);
	}

}
