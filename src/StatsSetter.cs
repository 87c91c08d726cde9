/*
 * Adds upgrade stats to the Car_Controller on this object whenever the static SetStats delegate is
 * invoked. It reads the selected item's current speed, brakes and acceleration, using 600 for any
 * stat that StatRewardSetter flags as max. It then scales these values into the car.
 */
using UnityEngine;
using RGSK;

public class StatsSetter : MonoBehaviour
{
	public delegate void Delegator();

	public int accel;

	public int brakes;

	public int speed;

	private Car_Controller cc;

	public static StatsSetter.Delegator SetStats;

	private void Awake()
	{
		this.cc = base.GetComponent<Car_Controller>();
	}

	private void OnEnable()
	{
		StatsSetter.SetStats += new StatsSetter.Delegator(this.SetStat);
	}

	private void OnDisable()
	{
		StatsSetter.SetStats -= new StatsSetter.Delegator(this.SetStat);
	}

	private void GetStat(ItemInfo item)
	{
		this.speed = ((!StatRewardSetter.maxSpeed) ? item.GetCurrentSpeed() : 600);
		this.brakes = ((!StatRewardSetter.maxBrakes) ? item.GetCurrentBrakes() : 600);
		this.accel = ((!StatRewardSetter.maxAccel) ? item.GetCurrentAccel() : 600);
	}

	private void SetStat()
	{
		this.GetStat(GuiManager.GetSelectedItem());
		this.Apply();
	}

	private void Apply()
	{
		// Values are added, not assigned, so each invocation stacks on the one before. For
		// example, speed 600 adds 150 to topSpeed, brakes 600 add 6000 to brakeForce, and accel
		// 600 adds 1200 to boost.
		this.cc.boost += this.accel * 2;
		this.cc.brakeForce += this.brakes * 10;
		this.cc.topSpeed += this.speed / 4;
	}
}
