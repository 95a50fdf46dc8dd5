// Stand-in for the Unity engine: the static services - fixed-step Time, a seedable Random, a 1280x800
// Screen, Debug to the console, Application.LoadLevel over scenes set up in code, PlayerPrefs in a
// key=value text file, and the immediate-mode GUI calls (recorded so a dump can show what was drawn).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		internal const float Step = 1f / 30f;
		internal static long _frames;
		public static float deltaTime { get { return Step; } }
		public static float time { get { return (float)(_frames / 30.0); } }
	}

	/// <summary>Xorshift128, seeded the way Unity seeds it.</summary>
	public static class Random
	{
		static int _seed;
		static uint _x, _y, _z, _w;
		static Random() { seed = Environment.TickCount; }

		public static int seed
		{
			get { return _seed; }
			set
			{
				_seed = value;
				_x = (uint)value;
				_y = _x * 1812433253u + 1;
				_z = _y * 1812433253u + 1;
				_w = _z * 1812433253u + 1;
			}
		}

		static uint Next()
		{
			uint t = _x ^ (_x << 11);
			_x = _y; _y = _z; _z = _w;
			return _w = _w ^ (_w >> 19) ^ t ^ (t >> 8);
		}

		/// <summary>In [0, 1).</summary>
		public static float value { get { return (Next() & 0x7FFFFF) / 8388608f; } }
		/// <summary>Between min and max, both included.</summary>
		public static float Range(float min, float max) { return min + (max - min) * ((Next() & 0x7FFFFF) / 8388607f); }
		/// <summary>From min up to but not including max; min when max &lt;= min.</summary>
		public static int Range(int min, int max) { return max <= min ? min : min + (int)(Next() % (uint)(max - min)); }
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 800; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Out.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
	}

	public static class Application
	{
		internal static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
		internal static string _pendingLevel;

		/// <summary>Stand-in only: the code that builds the scene with this name.</summary>
		public static void RegisterScene(string name, Action setup) { _scenes[name] = setup; }

		/// <summary>At the end of the frame, destroys the scene (but DontDestroyOnLoad objects) and builds the named one.</summary>
		public static void LoadLevel(string name) { _pendingLevel = name; }
	}

	public static class PlayerPrefs
	{
		static string _filePath = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";
		static Dictionary<string, string> _values;

		/// <summary>Stand-in only: the key=value file that keeps the prefs (env var PLAYERPREFS_FILE, else playerprefs.txt).</summary>
		public static string FilePath { get { return _filePath; } set { _filePath = value; _values = null; } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (_values == null)
				{
					_values = new Dictionary<string, string>();
					if (File.Exists(_filePath))
					{
						foreach (string line in File.ReadAllLines(_filePath))
						{
							int eq = line.IndexOf('=');
							if (eq > 0) _values[line.Substring(0, eq)] = line.Substring(eq + 1);
						}
					}
				}
				return _values;
			}
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value.ToString();
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in _values) lines.Add(pair.Key + "=" + pair.Value);
			File.WriteAllLines(_filePath, lines);
		}

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return Values.TryGetValue(key, out string text) && int.TryParse(text, out value) ? value : defaultValue;
		}
	}

	public sealed class Event
	{
		internal static readonly Event _current = new Event();
		public static Event current { get { return _current; } }
		/// <summary>The mouse in GUI coordinates (pixels from the top left).</summary>
		public Vector2 mousePosition;
	}

	public static class GUI
	{
		internal static readonly List<string> _drawn = new List<string>();
		internal static string _pressedLabel;
		internal static bool _pressHandled;

		public static GUISkin skin { get; set; }
		public static Color color { get; set; } = Color.white;
		public static void Box(Rect position, string text) { _drawn.Add("box " + PlayerLoop.Quote(text)); }
		public static void Label(Rect position, string text) { _drawn.Add("label " + PlayerLoop.Quote(text)); }
		public static bool Button(Rect position, string text)
		{
			_drawn.Add("button " + PlayerLoop.Quote(text));
			if (_pressedLabel == null || _pressedLabel != text) return false;
			_pressedLabel = null;
			_pressHandled = true;
			return true;
		}
	}
}
