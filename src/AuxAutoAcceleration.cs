/*
 * On Start, turns on auto-acceleration for the PlayerControl on this GameObject, then raises the
 * static VehicleSpawned event so subscribers such as SensitivityController.Init run.
 */
using UnityEngine;
using RGSK;

public class AuxAutoAcceleration : MonoBehaviour
{
	public delegate void RaceHandler();

	public static event AuxAutoAcceleration.RaceHandler VehicleSpawned;

	private static void NotifyVehicleSpawned()
	{
		if (AuxAutoAcceleration.VehicleSpawned != null)
		{
			AuxAutoAcceleration.VehicleSpawned();
		}
	}

	private void Start()
	{
		base.GetComponent<PlayerControl>().autoAcceleration = true;
		AuxAutoAcceleration.NotifyVehicleSpawned();
	}
}
