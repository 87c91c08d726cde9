/*
 * Adds 10000 to GuiManager.coins each time this component starts.
 */
using UnityEngine;

public class SuperCheto : MonoBehaviour
{
	private void Start()
	{
		GuiManager.coins += 10000;
	}
}
