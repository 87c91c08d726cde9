/*
 * Bobs this object's local position up and down in a loop until the race completes. The bob rate
 * follows the root car's speed and the height follows the camera mode. Each cycle lerps from the
 * current position to either zero or a small upward offset.
 */
using System;
using System.Collections;
using UnityEngine;
using RGSK;

public class ChasixShake : MonoBehaviour
{
	private Car_Controller cc;

	private PlayerCamera pc;

	private bool work = true;

	private float offset = 0.0125f;

	private void Awake()
	{
		this.cc = base.transform.root.gameObject.GetComponent<Car_Controller>();
	}

	private void Start()
	{
		this.pc = UnityEngine.Object.FindObjectOfType<PlayerCamera>().GetComponent<PlayerCamera>();
		base.StartCoroutine(this.DoShake());
	}

	private IEnumerator DoShake()
	{
		while (this.work)
		{
			float step = 0f;
			Vector3 origin = base.transform.localPosition;
			// If y is above zero the target is zero. Otherwise the object rises by offset in chase
			// view, or by half of it (0.00625) in other modes.
			Vector3 destiny = (base.transform.localPosition.y <= 0f) ? ((this.pc.cameraMode != PlayerCamera.CameraMode.Chase) ? new Vector3(0f, this.offset * 0.5f, 0f) : new Vector3(0f, this.offset, 0f)) : Vector3.zero;
			while (step < 1f)
			{
				// At speed 20 the step grows by 2 per second, so one half-cycle takes 0.5 s. At
				// zero or negative speed a fixed rate of 5 is used.
				step += Time.deltaTime * ((this.cc.currentSpeed <= 0f) ? 5f : (this.cc.currentSpeed * 0.1f));
				if (step >= 1f)
				{
					step = 1f;
				}
				base.transform.localPosition = Vector3.Lerp(origin, destiny, step);
				yield return new WaitForEndOfFrame();
			}
			yield return new WaitForEndOfFrame();
		}
		yield return new WaitForEndOfFrame();
		yield break;
	}

	private void Update()
	{
		if (RaceManager.instance._raceState == RaceManager.RaceState.Complete)
		{
			this.work = false;
		}
	}
}
