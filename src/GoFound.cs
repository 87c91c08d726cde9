/*
 * Registers this GameObject with GoFinder while it is enabled, answering any search whose code
 * equals id. Disabled objects cannot be found.
 */
using UnityEngine;

public class GoFound : MonoBehaviour
{
	public string id;

	private void OnEnable()
	{
		GoFinder.OnFind += new GoFinder.GOHandler(this.Find);
	}

	private void OnDisable()
	{
		GoFinder.OnFind -= new GoFinder.GOHandler(this.Find);
	}

	private void Find(string code)
	{
		if (code == this.id)
		{
			GoFinder.SaveFound(base.gameObject);
		}
	}
}
