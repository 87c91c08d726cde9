/*
 * Editor helper: ticking hack in the inspector adds the set coin amounts once and then clears the
 * flag.
 */
using UnityEngine;

[ExecuteInEditMode]
public class HackTool : MonoBehaviour
{
	public bool hack;
	public int coins;
	public int hardCoins;



	void DoHack ()
	{
		GuiManager.coins += coins;
		GuiManager.hardCoins += hardCoins;
		Debug.Log("Done!");
	}

	void Update ()
	{
		if (hack)
		{
			DoHack();
			hack = false;
		}
	}
}
