// Stand-in for Unity's platform services (UnityEngine: Time, Input, Touch, Application, PlayerPrefs,
// Resources, Screen, Debug, TouchScreenKeyboard): written from the game's calls. What the device would
// give (touches, keys, the keyboard's text) is set from outside by the host or a test.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using StandIn;

namespace UnityEngine
{
	public static class Time
	{
		public static float time;
		public static float deltaTime;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None, Escape, Return, Space }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		private static readonly List<Touch> _touches = new List<Touch>();
		private static readonly HashSet<KeyCode> _keysDown = new HashSet<KeyCode>();
		private static bool _mouseDown, _mouseUp;

		public static Vector3 mousePosition;
		public static int touchCount { get { return _touches.Count; } }
		public static Touch GetTouch(int index) { return _touches[index]; }
		public static bool GetKeyDown(KeyCode key) { return _keysDown.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && _mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && _mouseUp; }

		// Set from outside for the next frame (the host's `key`, `touch`, `release`).
		public static void pressKey(KeyCode key) { _keysDown.Add(key); }
		public static void setTouch(int fingerId, Vector2 position, TouchPhase phase)
		{
			Touch t = new Touch();
			t.fingerId = fingerId;
			t.position = position;
			t.phase = phase;
			_touches.Add(t);
			mousePosition = position;
			if (phase == TouchPhase.Began) _mouseDown = true;
			if (phase == TouchPhase.Ended) _mouseUp = true;
		}
		internal static void endFrame()
		{
			_touches.Clear();
			_keysDown.Clear();
			_mouseDown = _mouseUp = false;
		}
	}

	public enum SystemLanguage { Korean, English, Japanese, Chinese, ChineseSimplified, ChineseTraditional, French, German, Spanish, Italian, Portuguese, Russian, Unknown }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		// Settings of this machine: INFINITE_TRAIN_DATA (saved data folder), INFINITE_TRAIN_LANGUAGE.
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("INFINITE_TRAIN_DATA");
				if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".infinite-train");
				Directory.CreateDirectory(path);
				return path;
			}
		}
		public static SystemLanguage systemLanguage
		{
			get
			{
				string value = Environment.GetEnvironmentVariable("INFINITE_TRAIN_LANGUAGE");
				SystemLanguage language;
				// Unity reads the device's language; here the language comes from the setting, and
				// a missing or unknown name gives English.
				return !string.IsNullOrEmpty(value) && Enum.TryParse(value, true, out language) ? language : SystemLanguage.English;
			}
		}
		/// <summary>
		/// A fixed answer in this stub, unlike Unity, which reports the device's current
		/// connection, including NotReachable when offline.
		/// </summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static bool isEditor { get { return false; } }
		public static void Quit()
		{
			// Only sets the engine's flag here, where Unity's Quit closes the player.
			Engine.quitRequested = true;
		}
	}

	// Kept in one JSON file under the persistent data path, written at every change.
	public static class PlayerPrefs
	{
		private static Dictionary<string, string> _values;
		private static string _file;

		private static Dictionary<string, string> values
		{
			get
			{
				string file = Path.Combine(Application.persistentDataPath, "playerprefs.json");
				if (_values == null || file != _file) {
					_file = file;
					_values = File.Exists(file) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
				}
				return _values;
			}
		}
		internal static void reload() { _values = null; }

		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { string v; return values.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; Save(); }
		public static void DeleteAll() { values.Clear(); Save(); }
		public static void Save() { File.WriteAllText(_file ?? Path.Combine(Application.persistentDataPath, "playerprefs.json"), JsonConvert.SerializeObject(values)); }
	}

	public static class Resources
	{
		// No assets ship: every load gives a blank one of the asked type, named after its path.
		public static Object Load(string path, Type type)
		{
			// Unity gives null for a path with no asset. This stub never does: any path succeeds.
			Object asset = (Object)Activator.CreateInstance(type);
			asset.name = path;
			return asset;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed sizes in this stub, unlike Unity, where Screen.width and Screen.height are
		/// read-only and report the actual display.
		/// </summary>
		public static int width = 720;
		public static int height = 1280;
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.onLog(Convert.ToString(message)); }
		public static void LogWarning(object message) { Engine.onLog(Convert.ToString(message)); }
		public static void LogError(object message) { Engine.onLog(Convert.ToString(message)); }
		public static void LogException(Exception e) { Engine.error(e); }
	}

	public enum TouchScreenKeyboardType { Default }

	// The on-screen keyboard: the host's `type TEXT` finishes the open one.
	public class TouchScreenKeyboard
	{
		public static TouchScreenKeyboard current;
		public string text;
		public bool done;
		public bool wasCanceled;
		public bool active = true;
		public static TouchScreenKeyboard Open(string text) { return Open(text, TouchScreenKeyboardType.Default); }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type)
		{
			current = new TouchScreenKeyboard();
			current.text = text;
			return current;
		}
		public void type(string value)
		{
			text = value;
			done = true;
			active = false;
		}
	}
}
