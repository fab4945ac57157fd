// Stand-in for the game engine (UnityEngine): GUI, input, screen, maths, time, scene loading,
// resources and saved preferences, with only the members that src/ calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum TextAnchor { MiddleCenter }
	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
	}

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
	}

	public static class GUI
	{
		/// <summary>
		/// Depth is stored but never read, so controls are recorded in call order; Unity orders
		/// controls by depth.
		/// </summary>
		public static int depth;

		/// <summary>Draws the button; true in the frame where a touch is released inside it.</summary>
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			// The text is ignored and only the style's background is recorded, whereas Unity draws
			// the text.
			Engine.AddGui("Button", style, position);
			return Engine.Click(position);
		}

		public static void Label(Rect position, string text, GUIStyle style) { Engine.AddGui("Label", style, position); }
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 1280x720, whereas Unity reports the device's resolution.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>Touch and mouse positions count y from the bottom of the screen.</summary>
	public static class Input
	{
		/// <summary>
		/// At most one touch exists here, while Unity reports every finger on the screen.
		/// </summary>
		public static int touchCount => Engine.phase == null ? 0 : 1;

		public static Vector3 mousePosition => new Vector3(Engine.pointer.x, Screen.height - Engine.pointer.y, 0);

		public static Touch GetTouch(int index)
		{
			if (index >= touchCount) throw new ArgumentException("Index out of bounds.");
			return new Touch { phase = Engine.phase.Value, position = mousePosition };
		}

		public static bool GetMouseButtonDown(int button) => button == 0 && Engine.phase == TouchPhase.Began;
		public static bool GetMouseButtonUp(int button) => button == 0 && Engine.phase == TouchPhase.Ended;
	}

	public static class Time
	{
		/// <summary>
		/// The engine sets this to 1/30 s every frame, whereas Unity measures the real frame time.
		/// </summary>
		public static float deltaTime;
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Infinity = float.PositiveInfinity;

		public static float Sqrt(float f) => (float)Math.Sqrt(f);
		public static float Atan(float f) => (float)Math.Atan(f);
		public static float Cos(float f) => (float)Math.Cos(f);
		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Abs(float f) => Math.Abs(f);
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		internal string scene;
		internal float startTime;
		public bool isDone;
		public float progress;
	}

	public static class Application
	{
		/// <summary>The scene is replaced at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.RequestScene(name); }

		/// <summary>Progress rises to 1 over a second of game time, then the scene is replaced.</summary>
		public static AsyncOperation LoadLevelAsync(string name) => Engine.RequestSceneAsync(name);
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Output(message?.ToString()); }
	}

	/// <summary>Saved preferences, kept as key=value lines in a text file beside the program.</summary>
	public static class PlayerPrefs
	{
		public static int GetInt(string key) => Read().TryGetValue(key, out string value) && int.TryParse(value, out int number) ? number : 0;

		public static void SetInt(string key, int value)
		{
			Dictionary<string, string> prefs = Read();
			prefs[key] = value.ToString();
			File.WriteAllLines(Engine.PrefsFile, prefs.Select(p => p.Key + "=" + p.Value));
		}

		static Dictionary<string, string> Read() =>
			File.Exists(Engine.PrefsFile)
				? File.ReadAllLines(Engine.PrefsFile).Where(l => l.Contains('=')).ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1))
				: new Dictionary<string, string>();
	}

	/// <summary>Assets read from the Resources folder beside the program: path.png as a texture,
	/// path.wav as a sound clip.</summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			string file = Path.Combine(Engine.ResourcesFolder, path);
			// Only .png and .wav files are found; other asset types give null, while Unity loads
			// them.
			if (File.Exists(file + ".png")) return LoadFile(file + ".png");
			if (File.Exists(file + ".wav")) return LoadFile(file + ".wav");
			return null;
		}

		public static Object[] LoadAll(string path)
		{
			string folder = Path.Combine(Engine.ResourcesFolder, path);
			if (!Directory.Exists(folder)) return new Object[0];
			return Directory.GetFiles(folder).OrderBy(f => Path.GetFileName(f), StringComparer.Ordinal)
				.Select(LoadFile).Where(asset => asset != null).ToArray();
		}

		static Object LoadFile(string file)
		{
			byte[] data = File.ReadAllBytes(file);
			string name = Path.GetFileNameWithoutExtension(file);
			// Only the width and height are read from the header, and no pixels are kept.
			if (file.EndsWith(".png")) return new Texture2D(BigEndian(data, 16), BigEndian(data, 20)) { name = name };
			if (!file.EndsWith(".wav")) return null;
			int byteRate = 0, dataSize = 0;
			for (int at = 12; at + 8 <= data.Length; at += 8 + BitConverter.ToInt32(data, at + 4))
			{
				string chunk = System.Text.Encoding.ASCII.GetString(data, at, 4);
				if (chunk == "fmt ") byteRate = BitConverter.ToInt32(data, at + 12);
				if (chunk == "data") dataSize = BitConverter.ToInt32(data, at + 4);
			}
			// The length is the data size divided by the byte rate, for example 88200 bytes at
			// 44100 bytes a second gives 2 s; no samples are kept.
			return new AudioClip(name, byteRate > 0 ? (float)dataSize / byteRate : 0);
		}

		static int BigEndian(byte[] data, int at) => (data[at] << 24) | (data[at + 1] << 16) | (data[at + 2] << 8) | data[at + 3];
	}
}
