/*
 * Ramps a radial blur filter's intensity between min and max according to the Player car's speed,
 * with BlurOn and BlurOff exposed through static delegates that any code can invoke. Awake caches
 * the filter and starts a coroutine that polls each frame for a Player-tagged Car_Controller.
 * LerpBlur only changes currentBlur, and Update copies that value into the filter every frame.
 */
using System;
using System.Collections;
using UnityEngine;
using RGSK;

public class BlurManager : MonoBehaviour
{
	public delegate void DelegateBlur();

	private CameraFilterPack_Blur_Radial_Fast blur;

	private CameraFilterPack_Blur_Focus focusBlur;

	private Car_Controller cc;

	[Header("Blur Range")]
	public float min;

	private float currentBlur;

	public float max = 0.015f;

	public float speed = 1f;

	public static BlurManager.DelegateBlur OnBlur;

	public static BlurManager.DelegateBlur OffBlur;

	private IEnumerator WaitToInstance()
	{
		// Polls once per frame until a Player-tagged car controller exists.
		while (this.cc == null)
		{
			yield return new WaitForEndOfFrame();
			GameObject player = GameObject.FindGameObjectWithTag("Player");
			if (player != null)
			{
				this.cc = player.GetComponent<Car_Controller>();
			}
		}
		yield return new WaitForEndOfFrame();
		yield break;
	}

	private void OnEnable()
	{
		// Removing before adding leaves at most one copy of each handler per instance on the
		// static delegates.
		BlurManager.OnBlur -= new BlurManager.DelegateBlur(this.BlurOn);
		BlurManager.OffBlur -= new BlurManager.DelegateBlur(this.BlurOff);
		BlurManager.OnBlur += new BlurManager.DelegateBlur(this.BlurOn);
		BlurManager.OffBlur += new BlurManager.DelegateBlur(this.BlurOff);
	}

	private void OnDisable()
	{
		BlurManager.OnBlur -= new BlurManager.DelegateBlur(this.BlurOn);
		BlurManager.OffBlur -= new BlurManager.DelegateBlur(this.BlurOff);
	}

	private void Awake()
	{
		this.blur = base.gameObject.GetComponent<CameraFilterPack_Blur_Radial_Fast>();
		base.StartCoroutine(this.WaitToInstance());
	}

	private IEnumerator LerpBlur(bool onOff)
	{
		this.currentBlur = this.blur.Intensity;
		while ((this.currentBlur < this.max && onOff) || (this.currentBlur > this.min && !onOff))
		{
			yield return new WaitForSeconds(0.0001f * this.speed);
			// Speed is scaled by 1.6 before the comparison. Blur grows only above 100 after
			// scaling (currentSpeed 70 gives 112) and shrinks only below 190, so for values the
			// check rejects the loop keeps waiting without changing anything.
			if (onOff && this.cc.currentSpeed * 1.6f > 100f)
			{
				this.currentBlur += 0.001f;
			}
			else if (!onOff && this.cc.currentSpeed * 1.6f < 190f)
			{
				this.currentBlur -= 0.001f;
			}
			if (this.currentBlur > this.max)
			{
				this.currentBlur = this.max;
			}
			else if (this.currentBlur < this.min)
			{
				this.currentBlur = this.min;
			}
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

	private void Update()
	{
		// Because this runs every frame, the filter tracks currentBlur even while no ramp is
		// running.
		this.blur.Intensity = this.currentBlur;
	}
}
