// Stand-in for the game engine (UnityEngine): the host's side. It keeps the scene's objects, runs
// frames in the engine's order, feeds input, loads scenes by name and records what each frame drew.
// Nothing is drawn: the "screen" is that record.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class GuiEntry
	{
		public string Kind;
		public string Texture;
		public Rect Rect;
	}

	public static class Engine
	{
		public const float FrameTime = 1f / 30f;

		/// <summary>Where the engine's console lines go (scene loads, Debug.Log, exceptions, device calls).</summary>
		public static Action<string> Output = Console.WriteLine;
		public static string PrefsFile = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		public static string ResourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static string SceneName { get; private set; } = "";
		public static float Time { get; private set; }
		public static List<GuiEntry> Gui { get; private set; } = new List<GuiEntry>();

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		static string pendingScene;

		// Input: the pointer in GUI space (origin top left), the phase of this frame and the next.
		internal static Vector2 pointer;
		internal static TouchPhase? phase;
		static TouchPhase? nextPhase;
		static bool held;
		static bool clickUsed;

		/// <summary>Clears every object, scene, coroutine, input and the clock.</summary>
		public static void Reset()
		{
			objects.Clear(); scenes.Clear(); coroutines.Clear(); loads.Clear();
			Gui = new List<GuiEntry>();
			pendingScene = null; SceneName = ""; Time = 0;
			phase = nextPhase = null; held = false;
			Screen.width = 1280; Screen.height = 720;
		}

		public static void RegisterScene(string name, Action setup) { scenes[name] = setup; }

		public static void LoadScene(string name)
		{
			if (!scenes.TryGetValue(name, out Action setup))
			{
				Output("scene not found: " + name);
				return;
			}
			objects.Clear(); coroutines.Clear(); loads.Clear();
			Gui = new List<GuiEntry>();
			SceneName = name;
			Output("scene: " + name);
			setup();
		}

		internal static void RequestScene(string name) { pendingScene = name; }

		internal static AsyncOperation RequestSceneAsync(string name)
		{
			AsyncOperation operation = new AsyncOperation { scene = name, startTime = Time };
			loads.Add(operation);
			return operation;
		}

		public static void Press(float x, float y) { pointer = new Vector2(x, y); held = true; nextPhase = TouchPhase.Began; }

		public static void Move(float x, float y)
		{
			if (!held) return;
			pointer = new Vector2(x, y);
			if (nextPhase != TouchPhase.Began) nextPhase = TouchPhase.Moved;
		}

		public static void Release() { if (held) nextPhase = TouchPhase.Ended; }

		/// <summary>Sends OnApplicationPause to the behaviours that have it.</summary>
		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour behaviour in Behaviours()) Call(behaviour, "OnApplicationPause", paused);
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames; i++) RunFrame();
		}

		public static void RunFrame()
		{
			phase = nextPhase ?? (held ? TouchPhase.Stationary : (TouchPhase?)null);
			nextPhase = null;
			clickUsed = false;
			UnityEngine.Time.deltaTime = FrameTime;
			Time += FrameTime;

			foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started).ToList())
			{
				behaviour.started = true;
				Call(behaviour, "Start");
			}
			foreach (MonoBehaviour behaviour in Behaviours()) Call(behaviour, "Update");
			foreach (Coroutine coroutine in coroutines.Where(c => !c.atEndOfFrame && c.resumeAt <= Time + 1e-4f).ToList()) Resume(coroutine);
			foreach (AsyncOperation operation in loads)
			{
				operation.progress = Math.Min(1f, (Time - operation.startTime) / 1f);
				if (operation.progress >= 1f && !operation.isDone)
				{
					operation.isDone = true;
					pendingScene = operation.scene;
				}
			}
			foreach (GameObject obj in objects.Where(o => o.activeInHierarchy).ToList())
			{
				obj.GetComponent<Animation>()?.Tick(FrameTime);
				obj.GetComponent<AudioSource>()?.Tick(FrameTime);
			}

			Gui = new List<GuiEntry>();
			foreach (MonoBehaviour behaviour in Behaviours()) Call(behaviour, "OnGUI");
			foreach (Coroutine coroutine in coroutines.Where(c => c.atEndOfFrame).ToList()) Resume(coroutine);

			if (phase == TouchPhase.Ended) held = false;
			if (pendingScene != null)
			{
				string name = pendingScene;
				pendingScene = null;
				LoadScene(name);
			}
		}

		static List<MonoBehaviour> Behaviours() =>
			objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

		/// <summary>Calls a script's message method if it has one; an exception is printed as the
		/// engine's console prints it and the frame goes on.</summary>
		internal static void Call(MonoBehaviour behaviour, string message, params object[] args)
		{
			MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null || method.GetParameters().Length != args.Length) return;
			try
			{
				method.Invoke(behaviour, args);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException, behaviour.GetType().Name + "." + message);
			}
		}

		static void Report(Exception e, string where) { Output(e.GetType().Name + ": " + e.Message + " (" + where + ")"); }

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(coroutine);
			Resume(coroutine);
			return coroutine;
		}

		static void Resume(Coroutine coroutine)
		{
			bool more;
			try
			{
				more = coroutine.routine.MoveNext();
			}
			catch (Exception e)
			{
				Report(e, coroutine.owner.GetType().Name + " coroutine");
				more = false;
			}
			if (!more)
			{
				coroutines.Remove(coroutine);
				return;
			}
			object current = coroutine.routine.Current;
			coroutine.atEndOfFrame = current is WaitForEndOfFrame;
			coroutine.resumeAt = current is WaitForSeconds wait ? Time + wait.seconds : Time + FrameTime;
		}

		internal static void AddGui(string kind, GUIStyle style, Rect rect)
		{
			Texture2D texture = style?.normal.background;
			string name = texture == null ? "-" : texture.name != "" ? texture.name : "texture " + texture.width + "x" + texture.height;
			Gui.Add(new GuiEntry { Kind = kind, Texture = name, Rect = rect });
		}

		/// <summary>True in the frame where a touch is released inside rect, for the first control
		/// that asks: that control uses the click.</summary>
		internal static bool Click(Rect rect)
		{
			if (phase != TouchPhase.Ended || clickUsed || !rect.Contains(pointer)) return false;
			clickUsed = true;
			return true;
		}

		/// <summary>Calls a method on every script of the object that has it, as a UI button's click
		/// does; false when none has it.</summary>
		public static bool SendMessage(GameObject obj, string method)
		{
			List<MonoBehaviour> receivers = obj.components.OfType<MonoBehaviour>().Where(b => b.GetType().GetMethod(method, Type.EmptyTypes) != null).ToList();
			foreach (MonoBehaviour behaviour in receivers) Call(behaviour, method);
			return receivers.Count > 0;
		}

		public static GameObject Find(string name) => objects.FirstOrDefault(o => o.name == name);

		/// <summary>Objects whose renderers are on.</summary>
		public static IEnumerable<string> Shown() =>
			objects.Where(o => o.activeInHierarchy && o.components.OfType<Renderer>().Any(r => r.enabled)).Select(o => o.name);

		/// <summary>Object and clip of every animation playing, and every particle system playing.</summary>
		public static IEnumerable<string> Playing() =>
			objects.Where(o => o.activeInHierarchy).SelectMany(o =>
				(o.GetComponent<Animation>()?.PlayingClips() ?? Enumerable.Empty<string>()).Select(clip => o.name + " " + clip)
				.Concat(o.components.OfType<ParticleSystem>().Where(p => p.isPlaying).Select(p => o.name + " particles")));

		/// <summary>Object, clip and loop or once of every sound playing.</summary>
		public static IEnumerable<string> Sounds() =>
			objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<AudioSource>()).Where(a => a != null && a.isPlaying)
				.Select(a => a.gameObject.name + " " + a.clip.name + (a.loop ? " loop" : " once"));

		/// <summary>The screen as text: scene and time, controls drawn, objects shown, clips and sounds.</summary>
		public static string Look()
		{
			List<string> lines = new List<string> { $"scene: {SceneName}  time: {Time:0.00}" };
			lines.AddRange(Gui.Select(g => $"gui: {g.Kind} {g.Texture} {Math.Round(g.Rect.x)},{Math.Round(g.Rect.y)} {Math.Round(g.Rect.width)}x{Math.Round(g.Rect.height)}"));
			lines.AddRange(Shown().Select(s => "shown: " + s));
			lines.AddRange(Playing().Select(s => "playing: " + s));
			lines.AddRange(Sounds().Select(s => "sound: " + s));
			return string.Join(Environment.NewLine, lines);
		}
	}
}
