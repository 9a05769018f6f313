// Stand-in for the Unity engine, which is not rebuilt here: only the members the game calls.
// The device is the host's, read from UNITY_PLATFORM, UNITY_GRAPHICS_DEVICE and UNITY_DEVICE_MODEL.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private bool destroyed;

		public static Object FindObjectOfType(Type type)
		{
			// Unity skips components on inactive objects, but this search ignores activeSelf and
			// returns the first match in creation order.
			return GameObject.live.SelectMany(obj => obj.components).FirstOrDefault(type.IsInstanceOfType);
		}

		public static void Destroy(Object obj)
		{
			// Unity destroys after the current update, but here the object and its components
			// count as null at once.
			obj.destroyed = true;
			if (obj is GameObject gameObject)
			{
				GameObject.live.Remove(gameObject);
				gameObject.components.ForEach(component => component.destroyed = true);
			}
		}

		// As in Unity, a destroyed object equals null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull == bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return this == other as Object;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> live = new List<GameObject>();
		internal List<Component> components = new List<Component>();

		public bool activeSelf { get; private set; } = true;

		public GameObject()
		{
			live.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		// Calls the method on each component of this object, private ones too.
		public void SendMessage(string methodName)
		{
			// A method that no component has is skipped silently, whereas Unity's default
			// SendMessage logs an error.
			foreach (Component component in components.ToArray())
			{
				BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
				component.GetType().GetMethod(methodName, flags, null, Type.EmptyTypes, null)?.Invoke(component, null);
			}
		}

		public void SetActive(bool value)
		{
			// Only the flag changes, whereas Unity would also call OnEnable or OnDisable.
			activeSelf = value;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
	}

	public class MonoBehaviour : Component
	{
	}

	public enum RuntimePlatform
	{
		LinuxEditor,
		IPhonePlayer,
		Android
	}

	public static class Application
	{
		public static int targetFrameRate = -1;

		public static RuntimePlatform platform
		{
			// Any value but these three names makes Enum.Parse throw.
			get { return Enum.Parse<RuntimePlatform>(SystemInfo.host("UNITY_PLATFORM", "LinuxEditor")); }
		}
	}

	public static class SystemInfo
	{
		internal static string host(string variable, string unset)
		{
			return Environment.GetEnvironmentVariable(variable) ?? unset;
		}

		public static string graphicsDeviceName
		{
			get { return host("UNITY_GRAPHICS_DEVICE", ""); }
		}

		public static string deviceModel
		{
			get { return host("UNITY_DEVICE_MODEL", ""); }
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine(message);
		}
	}

	// Kept as key=value lines in the file UNITY_PLAYERPREFS names; every Set is written at once.
	public static class PlayerPrefs
	{
		private static string path
		{
			get { return SystemInfo.host("UNITY_PLAYERPREFS", "PlayerPrefs.txt"); }
		}

		private static Dictionary<string, string> load()
		{
			Dictionary<string, string> prefs = new Dictionary<string, string>();
			foreach (string line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
			{
				string[] pair = line.Split('=', 2);
				if (pair.Length == 2)
				{
					prefs[pair[0]] = pair[1];
				}
			}
			return prefs;
		}

		public static bool HasKey(string key)
		{
			return load().ContainsKey(key);
		}

		public static string GetString(string key, string defaultValue)
		{
			return load().GetValueOrDefault(key, defaultValue);
		}

		public static int GetInt(string key, int defaultValue)
		{
			return int.TryParse(GetString(key, null), out int value) ? value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Dictionary<string, string> prefs = load();
			prefs[key] = value;
			File.WriteAllLines(path, prefs.Select(pair => pair.Key + "=" + pair.Value));
		}

		public static void SetInt(string key, int value)
		{
			SetString(key, value.ToString());
		}

		public static void Save()
		{
		}
	}

	public class LocalNotification
	{
		public DateTime fireDate;
		public string alertBody;
		public string soundName;
	}

	// Keeps what is scheduled in memory.
	public static class NotificationServices
	{
		private static List<LocalNotification> scheduled = new List<LocalNotification>();

		public static LocalNotification[] scheduledLocalNotifications
		{
			get { return scheduled.ToArray(); }
		}

		public static void ScheduleLocalNotification(LocalNotification notification)
		{
			scheduled.Add(notification);
		}

		public static void CancelAllLocalNotifications()
		{
			scheduled.Clear();
		}
	}
}
