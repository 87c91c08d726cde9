/*
 * Looks up a GameObject by string id through an event. Search clears isFound and raises OnFind,
 * each listening GoFound whose id matches calls SaveFound, and Search then returns the stored
 * object or null.
 */
using UnityEngine;

public static class GoFinder
{
	public delegate void GOHandler(string s);

	public static GameObject found;

	public static bool isFound;

	public static event GoFinder.GOHandler OnFind;

	private static void NotifyFind(string id)
	{
		if (GoFinder.OnFind != null)
		{
			GoFinder.OnFind(id);
		}
	}

	public static GameObject Search(string id)
	{
		GoFinder.isFound = false;
		GoFinder.NotifyFind(id);
		if (GoFinder.isFound)
		{
			return GoFinder.found;
		}
		return null;
	}

	public static void SaveFound(GameObject go)
	{
		// With duplicate ids, each match overwrites found, so the last listener called wins.
		GoFinder.found = go;
		GoFinder.isFound = true;
	}
}
