/*
 * While inside a "ReduceArea" trigger, holds the root car under a speed cap. In every frame the
 * car exceeds topSpeed reduced by the zone's percentage, it sets full brake input.
 */
using UnityEngine;
using RGSK;

public class ReduceSpeedArea : MonoBehaviour
{
	private Car_Controller cc;

	private float currentPercentage = -1f;

	private void Start()
	{
		this.cc = base.transform.root.gameObject.GetComponent<Car_Controller>();
	}

	private void Update()
	{
		this.Reduce();
	}

	private void OnTriggerEnter(Collider other)
	{
		if (!other.CompareTag("ReduceArea"))
		{
			return;
		}
		this.currentPercentage = other.GetComponent<ReduceArea>().percentage;
	}

	private void OnTriggerExit(Collider other)
	{
		if (!other.CompareTag("ReduceArea"))
		{
			return;
		}
		this.currentPercentage = -1f;
	}

	private void Reduce()
	{
		// A value of -1 means the car is outside any zone, and a zone with a percentage of 0 also
		// turns the cap off.
		if (this.currentPercentage <= 0f)
		{
			return;
		}
		// For example, topSpeed 200 in a 20% zone starts braking above 160.
		if (this.cc.currentSpeed > this.cc.topSpeed * ((100f - this.currentPercentage) / 100f))
		{
			this.cc.brakeInput = 1f;
		}
	}
}
