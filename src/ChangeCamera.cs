/*
 * Switches the player camera between chase and first-person modes from a UI button. Each switch
 * shows one of two tagged objects, sets the camera's near clip plane and saves the choice under
 * the "ChaseCamera" key. Init must run before Change, since it finds the PlayerCamera and the
 * tagged objects. It then reapplies the saved mode, defaulting to chase.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using RGSK;

public class ChangeCamera : MonoBehaviour
{
	private PlayerCamera pc;

	private GameObject fpHand;

	private GameObject chaseHand;

	private void OnEnable()
	{
		base.GetComponent<Button>().onClick.AddListener(new UnityEngine.Events.UnityAction(this.Change));
	}

	private void OnDisable()
	{
		// RemoveListener matches on target and method, so a freshly built delegate still removes
		// the one added in OnEnable.
		base.GetComponent<Button>().onClick.RemoveListener(new UnityEngine.Events.UnityAction(this.Change));
	}

	public void Init()
	{
		this.pc = UnityEngine.Object.FindObjectOfType<PlayerCamera>().GetComponent<PlayerCamera>();
		if (this.fpHand == null)
		{
			this.fpHand = GameObject.FindGameObjectWithTag("SteeringHand");
		}
		if (this.chaseHand == null)
		{
			this.chaseHand = GameObject.FindGameObjectWithTag("Body");
		}
		// This branch sets things up from the current mode. The saved-setting branch below then
		// overrides it, so the final near plane is 2.3 for chase or 0.2 for first person.
		if (this.pc.cameraMode == PlayerCamera.CameraMode.Chase)
		{
			this.fpHand.SetActive(false);
			if (this.chaseHand != null)
			{
				this.chaseHand.SetActive(true);
			}
			this.pc.gameObject.GetComponent<Camera>().nearClipPlane = 3f;
		}
		else
		{
			this.fpHand.SetActive(true);
			if (this.chaseHand != null)
			{
				this.chaseHand.SetActive(false);
			}
			this.pc.gameObject.GetComponent<Camera>().nearClipPlane = 0.2f;
		}
		if (SerializationManager.ReadFileBool("ChaseCamera", true))
		{
			this.SetChaseCamera();
		}
		else
		{
			this.SetFPSCamera();
		}
	}

	public void Change()
	{
		if (this.pc.cameraMode == PlayerCamera.CameraMode.Chase)
		{
			this.SetFPSCamera();
		}
		else
		{
			this.SetChaseCamera();
		}
	}

	private void SetFPSCamera()
	{
		this.pc.cameraMode = PlayerCamera.CameraMode.FirstPerson;
		this.pc.gameObject.GetComponent<Camera>().nearClipPlane = 0.2f;
		this.fpHand.SetActive(true);
		if (this.chaseHand != null)
		{
			this.chaseHand.SetActive(false);
		}
		SerializationManager.SaveFile("ChaseCamera", false);
	}

	private void SetChaseCamera()
	{
		this.pc.cameraMode = PlayerCamera.CameraMode.Chase;
		this.pc.gameObject.GetComponent<Camera>().nearClipPlane = 2.3f;
		this.fpHand.SetActive(false);
		if (this.chaseHand != null)
		{
			this.chaseHand.SetActive(true);
		}
		SerializationManager.SaveFile("ChaseCamera", true);
	}
}
