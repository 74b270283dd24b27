// Stand-in for the Unity engine, which is not rebuilt here: just what lets the game's scripts run
// in a plain .NET process (components, PlayerPrefs kept in a file, the save folder).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;

namespace UnityEngine
{
	public class MonoBehaviour
	{
		public GameObject gameObject { get; internal set; }
	}

	public class GameObject
	{
		public string name;

		public GameObject(string name)
		{
			this.name = name;
		}

		/// <summary>
		/// Makes the component and calls its Awake, then its Start, as the engine does; they may be
		/// private and may stand in a base class.
		/// </summary>
		public T AddComponent<T>() where T : MonoBehaviour, new()
		{
			T component = new T();
			component.gameObject = this;
			CallMessage(component, "Awake");
			CallMessage(component, "Start");
			return component;
		}

		private static void CallMessage(MonoBehaviour component, string message)
		{
			for (Type type = component.GetType(); type != null; type = type.BaseType)
			{
				MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public |
					BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (method != null)
				{
					method.Invoke(component, null);
					return;
				}
			}
		}
	}

	public static class Application
	{
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				return string.IsNullOrEmpty(path) ? Path.Combine(Directory.GetCurrentDirectory(), "save") : path;
			}
		}
	}

	/// <summary>
	/// Kept in memory; Save writes them to PlayerPrefs.json in the save folder, read back on first use.
	/// </summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, int> s_Ints;

		private static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
		}

		private static Dictionary<string, int> Ints
		{
			get
			{
				if (s_Ints == null)
				{
					s_Ints = File.Exists(FilePath) ?
						JsonConvert.DeserializeObject<Dictionary<string, int>>(File.ReadAllText(FilePath)) :
						new Dictionary<string, int>();
				}
				return s_Ints;
			}
		}

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return Ints.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Ints[key] = value;
		}

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonConvert.SerializeObject(Ints));
		}
	}
}
