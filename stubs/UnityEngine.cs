// Plain stand-in for the Unity engine: one scene, and only the members that the scripts and the host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public static implicit operator bool(Object o) => o != null;

		public static Object FindObjectOfType(Type type) =>
			GameObject.all.Where(g => g.active).Select(g => g.GetComponent(type)).FirstOrDefault(c => c != null);

		// Nothing is unloaded here, so every object is kept.
		public static void DontDestroyOnLoad(Object target) { }
	}

	public class GameObject : Object
	{
		// Every object of the scene; the host clears it to build a new one.
		public static readonly List<GameObject> all = new List<GameObject>();
		public string name;
		public bool active = true;
		readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			all.Add(this);
		}

		public void SetActive(bool value) => active = value;

		public static GameObject Find(string name) => all.Find(g => g.active && g.name == name);

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);

		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

		// Calls the method, private ones too, on every component that has it.
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components)
			{
				MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
	}

	public class MonoBehaviour : Component
	{
		// Nothing here waits, so the routine runs through at once.
		public void StartCoroutine(IEnumerator routine)
		{
			while (routine.MoveNext()) { }
		}
	}

	public class HideInInspector : Attribute { }

	// Kept in memory; Save writes them to PlayerPrefs.txt in the working folder, read back at the next start.
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static readonly Dictionary<string, string> prefs = File.Exists(file)
			? File.ReadAllLines(file).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1])
			: new Dictionary<string, string>();

		public static string GetString(string key) => prefs.GetValueOrDefault(key, "");
		public static void SetString(string key, string value) => prefs[key] = value;
		public static int GetInt(string key) => int.Parse(prefs.GetValueOrDefault(key, "0"));
		public static void SetInt(string key, int value) => prefs[key] = value.ToString(CultureInfo.InvariantCulture);
		public static float GetFloat(string key) => float.Parse(prefs.GetValueOrDefault(key, "0"), CultureInfo.InvariantCulture);
		public static void SetFloat(string key, float value) => prefs[key] = value.ToString(CultureInfo.InvariantCulture);
		public static void DeleteAll() => prefs.Clear();
		public static void Save() => File.WriteAllLines(file, prefs.Select(p => p.Key + "\t" + p.Value));
	}

	public static class Random
	{
		public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Application
	{
		public static string loadedLevelName;

		// One scene holds every level's objects, so a level is only its name.
		public static void LoadLevel(string name) => loadedLevelName = name;
	}

	public static class Time
	{
		public static float deltaTime;
	}

	// No network here: the download ends at once and the texture stays blank.
	public class WWW
	{
		public WWW(string url) { }

		public void LoadImageIntoTexture(Texture2D texture) { }
	}

	public enum TextureFormat { DXT1 }

	public class Texture2D : Object
	{
		public int width, height;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object
	{
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite();
	}

	public struct Rect { public Rect(float x, float y, float width, float height) { } }
	public struct Vector2 { public Vector2(float x, float y) { } }

	public class AudioSource : Component
	{
		public bool mute;

		public void Play()
		{
			if (!mute) Debug.Log("Playing " + gameObject.name);
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Component { public Sprite sprite; }
	public class Text : Component { public string text; }
	public class InputField : Component { public string text = ""; }
	public class Toggle : Component { public bool isOn = true; }
}
