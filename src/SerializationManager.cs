/*
 * Each value is written with the invariant culture as a whole file named by its key, and read back
 * as text. The typed readers fall back to their default when that file does not exist.
 */
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// The game's save: each key is a text file in Application.persistentDataPath holding its value.
/// </summary>
public static class SerializationManager
{
	static string FilePath (string key)
	{
		return Path.Combine(Application.persistentDataPath, key);
	}

	public static void SaveFile (string key, object value)
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		// Writing with the invariant culture keeps a decimal point as "." whatever the machine's
		// culture, so the int reader below parses it back the same way.
		File.WriteAllText(FilePath(key), System.Convert.ToString(value, CultureInfo.InvariantCulture));
	}

	public static string ReadFileString (string key, string defaultValue)
	{
		string path = FilePath(key);
		return File.Exists(path) ? File.ReadAllText(path) : defaultValue;
	}

	public static object ReadFileObject (string key, object defaultValue)
	{
		// What comes back is the saved text, not the type that was saved; the default is returned
		// only when no file exists.
		return ReadFileString(key, null) ?? defaultValue;
	}

	public static int ReadFileInt (string key, int defaultValue = 0)
	{
		string value = ReadFileString(key, null);
		// A file that holds no whole number makes int.Parse throw, and the default is not used
		// then.
		return value == null ? defaultValue : int.Parse(value, CultureInfo.InvariantCulture);
	}

	public static bool ReadFileBool (string key, bool defaultValue = false)
	{
		string value = ReadFileString(key, null);
		// Convert.ToString writes a bool as "True" or "False", which bool.Parse reads back; any
		// other text throws.
		return value == null ? defaultValue : bool.Parse(value);
	}
}
