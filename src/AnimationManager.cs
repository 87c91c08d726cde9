/*
 * Drives an Animator from events raised by the Motorbike_Controller on the same GameObject. Awake
 * caches the controller, OnEnable subscribes eight handlers and OnDisable removes the same eight.
 * Tilting left and right are bool parameters that stay set until the matching end event clears
 * them. Reversing and high speed fire one-shot triggers instead, and ending reversing fires its
 * own trigger.
 */
using UnityEngine;
using RGSK;

public class AnimationManager : MonoBehaviour
{
	public Animator anim;

	private Motorbike_Controller mc;

	[Header("Tilt Left")]
	public bool left;

	[Header("Tilt Right")]
	public bool right;

	[Header("Reversing")]
	public bool reversing;

	[Header("High Speed")]
	public bool highSpeed;

	[Header("Idle")]
	public bool idle;

	public float speedRange = 25f;

	private void Awake()
	{
		// OnEnable uses this reference right after Awake, so the Motorbike_Controller must sit on
		// this same GameObject.
		this.mc = base.GetComponent<Motorbike_Controller>();
	}

	private void OnEnable()
	{
		this.mc.OnEndReversing += this.EndReversing;
		this.mc.OnEndTiltLeft += this.EndTiltLeft;
		this.mc.OnEndTiltRight += this.EndTiltRight;
		this.mc.OnEndHighSpeed += this.EndHighSpeed;
		this.mc.OnReversing += this.Reversing;
		this.mc.OnTiltLeft += this.TiltLeft;
		this.mc.OnTiltRight += this.TiltRight;
		this.mc.OnHighSpeed += this.HighSpeed;
	}

	private void OnDisable()
	{
		this.mc.OnEndReversing -= this.EndReversing;
		this.mc.OnEndTiltLeft -= this.EndTiltLeft;
		this.mc.OnEndTiltRight -= this.EndTiltRight;
		this.mc.OnEndHighSpeed -= this.EndHighSpeed;
		this.mc.OnReversing -= this.Reversing;
		this.mc.OnTiltLeft -= this.TiltLeft;
		this.mc.OnTiltRight -= this.TiltRight;
		this.mc.OnHighSpeed -= this.HighSpeed;
	}

	private void Reversing()
	{
		this.anim.SetTrigger("Reversing");
	}

	private void TiltLeft()
	{
		this.anim.SetBool("TiltLeft", true);
	}

	private void TiltRight()
	{
		this.anim.SetBool("TiltRight", true);
	}

	private void HighSpeed()
	{
		this.anim.SetTrigger("HighSpeed");
	}

	private void EndTiltLeft()
	{
		// Clears the parameter only when it is currently true, so repeated end events leave the
		// Animator as it is.
		if (this.anim.GetBool("TiltLeft"))
		{
			this.anim.SetBool("TiltLeft", false);
		}
	}

	private void EndTiltRight()
	{
		if (this.anim.GetBool("TiltRight"))
		{
			this.anim.SetBool("TiltRight", false);
		}
	}

	private void EndReversing()
	{
		this.anim.SetTrigger("EndStateRev");
	}

	private void EndHighSpeed()
	{
	}

	private void Update()
	{
	}
}
