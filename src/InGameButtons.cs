/*
 * BackMenu resets Time.timeScale to 1 before loading the "Menu" scene, because the time scale
 * carries over across scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class InGameButtons : MonoBehaviour
{
	public void BackMenu()
	{
		Time.timeScale = 1f;
		SceneManager.LoadScene("Menu");
	}
}
