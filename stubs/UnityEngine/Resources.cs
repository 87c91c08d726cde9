// Stand-in for the Unity engine's Resources and asset types. Assets are read from the Resources
// folder beside the built assemblies: a ScriptableObject from a .json file whose keys are its public
// fields (a field that holds another asset names it by its Resources path), a Sprite or Texture2D
// from a placeholder .png, a TextAsset from a .txt file, and a shader that Shader.Find finds from a
// placeholder .shader file. Each asset is loaded once.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
	}

	public class Sprite : Object
	{
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class Shader : Object
	{
		public static Shader Find(string name)
		{
			return File.Exists(Path.Combine(Resources.folder, name + ".shader")) ? new Shader { name = name } : null;
		}
	}

	public static class Resources
	{
		internal static readonly string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
		static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { Converters = { new JsonStringEnumConverter() } };

		public static Object Load(string path)
		{
			return Load(path, typeof(Texture2D)) ?? Load(path, typeof(TextAsset));
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			string directory = Path.Combine(folder, path);
			if (!Directory.Exists(directory))
				return new T[0];
			return Directory.GetFiles(directory).OrderBy(f => Path.GetFileName(f), StringComparer.Ordinal)
				.Select(f => Load<T>(Path.Combine(path, Path.GetFileNameWithoutExtension(f))))
				.Where(a => a != null).ToArray();
		}

		static Object Load(string path, Type type)
		{
			if (loaded.TryGetValue((path, type), out Object asset))
				return asset;
			string extension = typeof(ScriptableObject).IsAssignableFrom(type) ? ".json" : type == typeof(TextAsset) ? ".txt" : ".png";
			string file = Path.Combine(folder, path + extension);
			if (!File.Exists(file))
				return null;

			asset = (Object)Activator.CreateInstance(type);
			asset.name = Path.GetFileName(path);
			loaded[(path, type)] = asset;
			if (asset is TextAsset textAsset)
				textAsset.text = File.ReadAllText(file);
			if (asset is ScriptableObject)
			{
				using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(file)))
				{
					foreach (JsonProperty property in document.RootElement.EnumerateObject())
					{
						FieldInfo field = type.GetField(property.Name) ?? throw new InvalidDataException(file + ": " + type.Name + " has no field " + property.Name);
						field.SetValue(asset, Value(property.Value, field.FieldType));
					}
				}
				Host.Call(asset, "OnEnable");
			}
			return asset;
		}

		static object Value(JsonElement element, Type type)
		{
			if (typeof(Object).IsAssignableFrom(type))
				return element.ValueKind == JsonValueKind.Null ? null : Load(element.GetString(), type);
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (JsonElement item in element.EnumerateArray())
					list.Add(Value(item, type.GetGenericArguments()[0]));
				return list;
			}
			return element.Deserialize(type, options);
		}
	}
}
