/*
 * On each enable, rolls against weatherFxProbability and, on success, picks one index into
 * weatherFx. The same index is used in skyboxes and ambientColor, so those lists must be at least
 * as long as weatherFx.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class WeatherManager : MonoBehaviour
{
	public List<ParticleSystem> weatherFx;
	public List<Material> skyboxes;
	public List<Color> ambientColor;
	[Range(0,100)]
	public int weatherFxProbability;
	int selectedIndex;
	ParticleSystem.MainModule selectedFx;


	void OnEnable ()
	{
		// Random.Range with ints excludes 100, so 0..99; with probability 30, values 0..29 pass,
		// which is 30 out of 100.
		int randomValue = Random.Range(0,100);
		if (randomValue >= weatherFxProbability)
			return;
		Debug.Log("Habrá lluvia o algo");

		selectedIndex = Random.Range(0,weatherFx.Count);
		if (selectedIndex == weatherFx.Count-1)
			gameObject.SetActive(false);

		selectedFx = weatherFx[selectedIndex].main;
		ActivateWeatherFx();
	}
	void ActivateWeatherFx ()
	{
		weatherFx[selectedIndex].gameObject.SetActive(true);
		RenderSettings.skybox = skyboxes[selectedIndex];
		// Flat mode makes the ambient color apply uniformly. selectedFx is a module handle, so
		// setting loop on it changes the particle system itself.
		RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Flat;
		RenderSettings.ambientLight = ambientColor[selectedIndex];
		selectedFx.loop = true;
	}

	void DeactivateWeatherFx ()
	{
		selectedFx.loop = false;
	}
}
