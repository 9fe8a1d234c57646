// Stand-in for the Unity engine: value types and the static services the game's scripts call
// (time, input, preferences, quality, application, log).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static float Distance(Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity => new Quaternion();
	}

	public static class Mathf
	{
		public static float Abs(float f) => Math.Abs(f);
		public static float Max(float a, float b) => Math.Max(a, b);
		public static int Max(int a, int b) => Math.Max(a, b);
		public static float Min(float a, float b) => Math.Min(a, b);
		public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public enum KeyCode { Escape, D, S }
	public enum TouchPhase { Began }
	public struct Touch { public TouchPhase phase; }

	/// <summary>Set by the host: the left mouse button, its position and keys; no touches.</summary>
	public static class Input
	{
		internal static bool mouseHeld, mouseDown;
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; internal set; }
		/// <summary>
		/// Always 0 here, with an empty touches array; Unity reports the real touches on touch
		/// devices.
		/// </summary>
		public static int touchCount => 0;
		public static Touch[] touches => new Touch[0];
		public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
		public static bool GetKey(KeyCode key) => keys.Contains(key);
		/// <summary>
		/// Same as GetKey here: true on every frame the key is in the set, whereas Unity's
		/// GetKeyDown is true only on the frame the key goes down.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
	}

	/// <summary>Kept in PlayerPrefs.txt beside the program: read at first use, written by Save.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> prefs;
		static string path => Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, string> Prefs => prefs ??= File.Exists(path)
			? File.ReadAllLines(path).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
			: new Dictionary<string, string>();

		public static int GetInt(string key) => Prefs.TryGetValue(key, out string v) ? int.Parse(v) : 0;
		public static float GetFloat(string key) => Prefs.TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : 0;
		public static void SetInt(string key, int value) => Prefs[key] = value.ToString(CultureInfo.InvariantCulture);
		public static void SetFloat(string key, float value) => Prefs[key] = value.ToString(CultureInfo.InvariantCulture);
		public static void Save() => File.WriteAllLines(path, Prefs.Select(p => p.Key + "\t" + p.Value));
		public static void DeleteAll() => Prefs.Clear();
	}

	public static class QualitySettings
	{
		static int level;
		/// <summary>
		/// applyExpensiveChanges is ignored and only the stored index changes; Unity also applies
		/// the chosen level's settings.
		/// </summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = Math.Clamp(index, 0, 5);
		public static int GetQualityLevel() => level;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public enum RuntimePlatform { Android, IPhonePlayer }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		/// <summary>The game's target.</summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;
		/// <summary>Loads at the next frame.</summary>
		public static void LoadLevel(string name) => Host.nextLevel = name;
		public static void Quit() => Host.quit = true;
		public static void OpenURL(string url) => Console.WriteLine("open " + url);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}
}
