/*
 * Ramps the Intensity of a radial blur camera filter on this GameObject toward max (BlurOn) or min
 * (BlurOff) in steps of 0.001, writing each step straight to the filter. Each call stops any
 * running ramp first, so two ramps never run at once.
 */
using System;
using System.Collections;
using UnityEngine;

public class BlurController : MonoBehaviour
{
	private CameraFilterPack_Blur_Radial_Fast blur;

	[Header("Blur Range")]
	public float min;

	private float currentBlur;

	public float max = 0.125f;

	public float speed = 1f;

	private void Awake()
	{
		this.blur = base.gameObject.GetComponent<CameraFilterPack_Blur_Radial_Fast>();
	}

	private IEnumerator LerpBlur(bool onOff)
	{
		this.currentBlur = this.blur.Intensity;
		while ((this.currentBlur < this.max && onOff) || (this.currentBlur > this.min && !onOff))
		{
			// Coroutines resume at most once per frame, so this is about one step per frame; with
			// min 0 and max 0.125 a full ramp takes 125 steps.
			yield return new WaitForSeconds(0.0001f * this.speed);
			this.currentBlur += onOff ? 0.001f : -0.001f;
			if (this.currentBlur > this.max)
			{
				this.currentBlur = this.max;
			}
			else if (this.currentBlur < this.min)
			{
				this.currentBlur = this.min;
			}
			this.blur.Intensity = this.currentBlur;
		}
		yield return new WaitForEndOfFrame();
		yield break;
	}

	public void BlurOn()
	{
		base.StopAllCoroutines();
		base.StartCoroutine(this.LerpBlur(true));
	}

	public void BlurOff()
	{
		base.StopAllCoroutines();
		base.StartCoroutine(this.LerpBlur(false));
	}
}
