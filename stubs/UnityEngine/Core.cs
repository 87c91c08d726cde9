// Stand-in for the Unity engine's services that the game's scripts call: Time, Debug, Application,
// PlayerPrefs, SceneManager, the yield instructions and the editor attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Application
	{
		/// <summary>The version set in the player settings.</summary>
		public static string version { get; set; } = "1.0";

		/// <summary>The save folder; a test points it at a fresh folder.</summary>
		public static string persistentDataPath { get; set; } =
			Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "RacingGame");

		/// <summary>What the browser stand-in was last asked to open.</summary>
		public static string openedURL { get; private set; }

		public static void OpenURL(string url)
		{
			openedURL = url;
			Debug.Log("Browser would open " + url);
		}
	}

	/// <summary>Kept as one "key=value" line a key in PlayerPrefs.txt, in the save folder.</summary>
	public static class PlayerPrefs
	{
		static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
		}

		static Dictionary<string, string> Read()
		{
			if (!File.Exists(FilePath))
				return new Dictionary<string, string>();
			return File.ReadAllLines(FilePath).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]);
		}

		static void Write(string key, string value)
		{
			Dictionary<string, string> prefs = Read();
			prefs[key] = value;
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, prefs.Select(p => p.Key + "=" + p.Value));
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Read().TryGetValue(key, out string value) ? int.Parse(value) : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Write(key, value.ToString());
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Read().TryGetValue(key, out string value) ? value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Write(key, value);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame
	{
	}

	public static class SystemInfo
	{
		public static bool supportsImageEffects
		{
			get { return true; }
		}
	}

	public enum HideFlags
	{
		None = 0,
		HideAndDontSave = 61
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max)
		{
		}
	}

	public class HideInInspector : Attribute
	{
	}

	public class ExecuteInEditMode : Attribute
	{
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	public class CreateAssetMenuAttribute : Attribute
	{
		public string fileName { get; set; }
		public string menuName { get; set; }
		public int order { get; set; }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	/// <summary>Scenes are not written: a load ends the frame by destroying every object and naming the scene.</summary>
	public static class SceneManager
	{
		internal static string activeScene = "";

		public static void LoadScene(string sceneName)
		{
			Host.sceneToLoad = sceneName;
		}

		public static Scene GetActiveScene()
		{
			return new Scene { name = activeScene };
		}
	}
}
