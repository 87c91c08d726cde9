using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Garage cam manager.
/// Administra la posición de la camara en el carro
/// y la mueve cuando se presiona un botón
/// </summary>
public class GarageCamManager : MonoBehaviour
{
	public Transform cam;
	public Transform mainPoint;
	public Transform garagePoint;

	public float speed = 100;

	public void SetMainMenuCam ()
	{
		StopAllCoroutines();
		StartCoroutine(MoveToPoint(mainPoint));
	}
	public void SetGarageCam ()
	{
		StopAllCoroutines();
		StartCoroutine(MoveToPoint(garagePoint));
	}

	/// <summary>
	/// Moves at a constant speed in units per second; for example, 50 units at speed 100 take 0.5
	/// s. If the camera is already at the point, distance is 0 and the first step reaches 1 at
	/// once.
	/// </summary>
	IEnumerator MoveToPoint (Transform point)
	{
		float step = 0;
		Vector3 origin = cam.position;
		Vector3 destiny = point.position;
		Quaternion originRot = cam.rotation;
		Quaternion destinyRot = point.rotation;
		float distance = Vector3.Distance(origin, destiny);
		while(step < 1)
		{
			step += speed / distance * Time.deltaTime;
			if (step >= 1)
				step = 1;
			cam.position = Vector3.Lerp(origin, destiny, step);
			cam.rotation = Quaternion.Lerp(originRot, destinyRot, step);
			yield return new WaitForEndOfFrame();
		}
		yield return new WaitForEndOfFrame();
	}
}
