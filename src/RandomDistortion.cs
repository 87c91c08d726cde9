/*
 * Animates the distortion of a camera TV filter. A coroutine waits a random minTime..maxTime
 * seconds, eases up to a random level between min and max, holds for half a second, then eases
 * back to min, repeating while work is true. The eased value is kept in distortion, and LateUpdate
 * copies it to the filter each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RandomDistortion : MonoBehaviour
{
	CameraFilterPack_TV_Distorted filter;
	float distortion;
	public float min = 0.05f;
	public float max = 3;
	public float speed = 5;
	public bool work = true;
	public float minTime = 5;
	public float maxTime = 20;
	void Awake ()
	{
		filter = GetComponent<CameraFilterPack_TV_Distorted>();
		distortion = filter.Distortion;
	}
	
	void Start ()
	{
		StartCoroutine(ManageDistortion());
	}

	void LateUpdate ()
	{
		filter.Distortion = distortion;
	}

	IEnumerator ManageDistortion ()
	{
		while (work)
		{
			float randTime = Random.Range(minTime, maxTime);
			float randDistortion = Random.Range(min, max);
			yield return new WaitForSeconds(randTime);
			yield return SetDistortion(randDistortion);
			yield return new WaitForSeconds(0.5f);
			yield return SetDistortion(min);
			yield return new WaitForEndOfFrame();
		}
		yield return new WaitForEndOfFrame();
	}

	IEnumerator SetDistortion (float target)
	{
		float step = 0;
		float origin = filter.Distortion;
		float destiny = target;
		float distance = Mathf.Abs(origin-destiny);
		while (step < 1)
		{
			// Step advances by speed/distance per second, so each ramp takes distance/speed
			// seconds: going from 0.05 to 3 at speed 5 takes about 0.59 seconds.
			step += speed / distance * Time.deltaTime;
			if (step >= 1)
				step = 1;
			float result = Mathf.Lerp(origin, destiny, step);
			distortion = result;
			yield return new WaitForEndOfFrame();
		}
		yield return new WaitForEndOfFrame();
	}
}
