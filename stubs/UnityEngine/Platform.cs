// Stand-in for Unity's Time, Input (fed by the host), Application, PlayerPrefs (kept in a file),
// Resources (prefabs the host registers) and Debug (lines on standard output).
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now;
		internal static int frame;
		internal const float fixedStep = EngineHost.FrameStep;
		public static float time { get { return (float)now; } }
		public static float deltaTime { get; internal set; }
	}

	public static class Input
	{
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly HashSet<string> keysDown = new HashSet<string>();
		internal static bool mouseDown;

		public static Vector3 acceleration { get; internal set; }
		public static float GetAxis(string axisName) { float v; axes.TryGetValue(axisName, out v); return v; }
		public static bool GetKeyDown(string name) { return keysDown.Contains(name); }
		/// <summary>
		/// Only button 0 ever reports a press in this stub; Unity reports the other mouse buttons
		/// too.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }

		// A key press or tap lasts one frame; held axes and the tilt stay until changed.
		internal static void EndFrame()
		{
			keysDown.Clear();
			mouseDown = false;
		}
		internal static void Clear()
		{
			EndFrame();
			axes.Clear();
			acceleration = Vector3.zero;
		}
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8,
		Android = 11, LinuxPlayer = 13
	}

	public static class Application
	{
		static string folder = Path.Combine(AppContext.BaseDirectory, "GameData");

		internal static readonly RuntimePlatform hostPlatform =
			RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? RuntimePlatform.WindowsPlayer
			: RuntimeInformation.IsOSPlatform(OSPlatform.OSX) ? RuntimePlatform.OSXPlayer
			: RuntimePlatform.LinuxPlayer;
		// Declared after hostPlatform, which it starts from.
		public static RuntimePlatform platform { get; internal set; } = hostPlatform;

		public static string dataPath { get { return Directory.CreateDirectory(Path.Combine(folder, "Data")).FullName; } }
		public static string persistentDataPath { get { return Directory.CreateDirectory(Path.Combine(folder, "Persistent")).FullName; } }

		internal static void SetFolder(string path)
		{
			folder = path;
			PlayerPrefs.Reload();
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> values;

		static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, int> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, int>();
				if (System.IO.File.Exists(File))
					foreach (string line in System.IO.File.ReadAllLines(File))
					{
						string[] parts = line.Split('=');
						int v;
						if (parts.Length == 2 && int.TryParse(parts[1], out v)) values[parts[0]] = v;
					}
				return values;
			}
		}

		internal static void Reload() { values = null; }

		public static int GetInt(string key, int defaultValue) { int v; return Values.TryGetValue(key, out v) ? v : defaultValue; }
		/// <summary>
		/// Values reach the file only through Save; Unity also writes them when the application
		/// quits.
		/// </summary>
		public static void SetInt(string key, int value) { Values[key] = value; }

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in Values) lines.Add(pair.Key + "=" + pair.Value);
			System.IO.File.WriteAllLines(File, lines);
		}
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
		public static Object Load(string path) { Object o; return prefabs.TryGetValue(path, out o) ? o : null; }
		/// <summary>
		/// Does nothing here; in Unity it returns an AsyncOperation and unloads assets that nothing
		/// references.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine(message); }
	}
}
