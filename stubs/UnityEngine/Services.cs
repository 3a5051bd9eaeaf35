// Stand-in for the Unity engine's Time, Debug, Input, Application and PlayerPrefs. Input is pressed
// by the host for one frame; PlayerPrefs are kept in a plain text file whose path is a setting
// (PlayerPrefs.path, else the PLAYERPREFS_FILE environment variable, else PlayerPrefs.txt in the
// working folder). Written for this project.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine("log: " + message); }
		public static void LogError(object message) { Console.WriteLine("error: " + message); }
	}

	public enum KeyCode
	{
		Q = 113,
		W = 119
	}

	public static class Input
	{
		static readonly HashSet<string> pressed = new HashSet<string>();

		/// <summary>For the host: a button ("Jump") or key ("Q") held down during the next frame.</summary>
		public static void Press(string name) { pressed.Add(name); }

		internal static void EndFrame() { pressed.Clear(); }

		public static bool GetButtonDown(string buttonName) { return pressed.Contains(buttonName); }
		/// <summary>
		/// This stub reports a key as up in the frame it is pressed, since it only checks the
		/// pressed set. Unity's GetKeyUp is true only in the frame the key is released.
		/// </summary>
		public static bool GetKeyUp(KeyCode key) { return pressed.Contains(key.ToString()); }
	}

	public static class Application
	{
		public static int loadedLevel { get { return Host.sceneIndex; } }

		/// <summary>The switch happens at the end of the frame.</summary>
		public static void LoadLevel(string name) { Host.LoadLevel(name); }
		public static void LoadLevel(int index) { Host.LoadLevel(Host.SceneName(index) ?? index.ToString()); }
		public static AsyncOperation LoadLevelAsync(string name) { return Host.LoadLevelAsync(name); }

		/// <summary>Prints the address; nothing is opened.</summary>
		public static void OpenURL(string url) { Console.WriteLine("open url: " + url); }
	}

	public static class PlayerPrefs
	{
		static string file;
		static Dictionary<string, object> values;

		public static string path
		{
			get { return file ?? Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt"; }
			// Unity's PlayerPrefs has no path. Here, setting it, even to the same value, drops the
			// values in memory, unsaved ones included, so the next read reloads the file.
			set
			{
				file = value;
				values = null;
			}
		}

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (!File.Exists(path)) return values;
				foreach (string line in File.ReadAllLines(path))
				{
					string[] parts = line.Split('\t');
					if (parts.Length != 3) continue;
					string key = Unescape(parts[1]);
					if (parts[0] == "int") values[key] = int.Parse(parts[2], CultureInfo.InvariantCulture);
					else if (parts[0] == "float") values[key] = float.Parse(parts[2], CultureInfo.InvariantCulture);
					else values[key] = Unescape(parts[2]);
				}
				return values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }

		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; }

		public static void Save()
		{
			var text = new StringBuilder();
			foreach (var pair in Values)
			{
				string kind = pair.Value is int ? "int" : pair.Value is float ? "float" : "string";
				string value = pair.Value is string s ? Escape(s) : Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
				text.Append(kind).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(value).Append('\n');
			}
			File.WriteAllText(path, text.ToString());
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }

		static string Unescape(string s)
		{
			var text = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length)
				{
					text.Append(s[i]);
					continue;
				}
				char c = s[++i];
				text.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c);
			}
			return text.ToString();
		}
	}
}
