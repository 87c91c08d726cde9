/*
 * Ties a Slider to the Player car's sensitivityFactor. On enable it finds the Player-tagged
 * Car_Controller and shows that car's current value. Each RaceManager.OnPause event writes the
 * slider value back to the car and saves it under "Sensitivity", and Init is also hooked to
 * AuxAutoAcceleration.VehicleSpawned.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using RGSK;

public class SensitivityController : MonoBehaviour
{
	private Car_Controller ccPlayer;

	private Slider slider;

	private void OnEnable()
	{
		RaceManager.OnPause += new RaceManager.EventHandler(this.ChangeSensitivity);
		AuxAutoAcceleration.VehicleSpawned += new AuxAutoAcceleration.RaceHandler(this.Init);
		this.slider = base.GetComponent<Slider>();
		// Requires a Player-tagged object with a Car_Controller to exist when this component is
		// enabled.
		this.ccPlayer = GameObject.FindGameObjectWithTag("Player").GetComponent<Car_Controller>();
		this.slider.value = this.ccPlayer.sensitivityFactor;
	}

	private void OnDisable()
	{
		RaceManager.OnPause -= new RaceManager.EventHandler(this.ChangeSensitivity);
		AuxAutoAcceleration.VehicleSpawned -= new AuxAutoAcceleration.RaceHandler(this.Init);
	}

	private void Start()
	{
		this.Init();
	}

	private void Init()
	{
		if (base.gameObject.tag == "Player")
		{
			MonoBehaviour.print(this.slider.value);
		}
	}

	public void ChangeSensitivity()
	{
		if (this.ccPlayer == null || this.slider == null)
		{
			this.Init();
		}
		this.ccPlayer.sensitivityFactor = this.slider.value;
		SerializationManager.SaveFile("Sensitivity", this.slider.value);
		MonoBehaviour.print(SerializationManager.ReadFileObject("Sensitivity", null));
	}
}
