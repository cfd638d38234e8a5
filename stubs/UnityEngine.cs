// Stands in for the Unity engine, which cannot be had here: only the members the game's scripts call.
using System;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine{
	public class SerializeField : Attribute{
	}

	public class Object{
		public string name{ get; set; }

		public static T Instantiate<T> (T original) where T : Object
		{
			return (T)original.MemberwiseClone();
		}

		public static void Destroy (Object obj)
		{
			(obj as GameObject)?.SetActive(false);
		}
	}

	public class GameObject : Object{
		public bool activeSelf{ get; private set; } = true;

		public void SetActive (bool value)
		{
			activeSelf = value;
		}
	}

	public class Texture : Object{
	}

	public static class Resources{
		// A file under Resources in the working directory named path plus any extension.
		public static T Load<T> (string path) where T : Object, new()
		{
			string file = Path.Combine("Resources", path);
			string folder = Path.GetDirectoryName(file);
			if (!Directory.Exists(folder) || Directory.GetFiles(folder, Path.GetFileName(file) + ".*").Length == 0){
				return null;
			}
			return new T{ name = Path.GetFileName(file) };
		}
	}

	public static class Application{
		public static string persistentDataPath = ".";
		public static string version = "1.0";
	}

	public static class JsonUtility{
		// Fills the public and [SerializeField] fields, base classes' included, as Unity fills serialized data.
		public static T FromJson<T> (string json)
		{
			T obj = Activator.CreateInstance<T>();
			JsonElement root = JsonDocument.Parse(json).RootElement;
			for (Type type = typeof(T); type != null; type = type.BaseType){
				foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)){
					if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && root.TryGetProperty(field.Name, out JsonElement value)){
						field.SetValue(obj, value.Deserialize(field.FieldType));
					}
				}
			}
			return obj;
		}
	}
}
