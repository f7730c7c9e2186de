// Stand-in for the Unity engine (UnityEngine): scenes, frames, input, time, screen and GUI. The
// start (example/) registers the scenes, sets the input and runs the frames that the engine would.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { IPhonePlayer, Android }

	public static class Application
	{
		static Dictionary<string, Action> mScenes = new Dictionary<string, Action>();
		static string mPending;
		internal static bool loading;
		public static string loadedLevelName;
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static bool isEditor => false;

		/// <summary>For the start: the builder that makes the objects of a scene.</summary>
		public static void AddScene(string name, Action build) => mScenes[name] = build;

		/// <summary>Loads the scene at the end of the frame.</summary>
		public static void LoadLevel(string name) => mPending = name;

		/// <summary>The phone would open the address; it is printed.</summary>
		public static void OpenURL(string url) => Console.WriteLine("open " + url);

		static void Load(string name)
		{
			if (!mScenes.TryGetValue(name, out var build))
			{
				Console.WriteLine("no scene " + name);
				return;
			}
			Console.WriteLine("scene " + name);
			foreach (var g in GameObject.all)
				if (g.transform.parent == null && !g.keep) g.MarkDestroyed();
			GameObject.all.RemoveAll(g => g.destroyed);
			loading = true;
			try { build(); }
			finally { loading = false; }
			loadedLevelName = name;
			Time.timeSinceLevelLoad = 0;
			foreach (var g in GameObject.all.ToArray()) g.WakeUp();
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			foreach (var g in GameObject.all.ToArray())
				foreach (var c in g.components.ToArray())
					if (g.active && c is MonoBehaviour b && b.enabled && !b.destroyed) yield return b;
		}

		/// <summary>For the start: one frame. Main and Start before a behaviour's first Update, then
		/// the input (where the engine hands it to the scripts), Update, animation and sound, OnGUI,
		/// and the scene that LoadLevel asked for.</summary>
		public static void Frame(Action input = null)
		{
			Time.deltaTime = 1f / 30;
			Time.timeSinceLevelLoad += Time.deltaTime;
			foreach (var b in Behaviours())
				if (!b.started)
				{
					b.started = true;
					Messages.Send(b, "Main");
					Messages.Send(b, "Start");
				}
			input?.Invoke();
			foreach (var b in Behaviours())
				if (b.started) Messages.Send(b, "Update");
			foreach (var g in GameObject.all.ToArray())
				if (g.active)
					foreach (var c in g.components.ToArray()) c.Tick(Time.deltaTime);
			GUI.drawing = new List<string>();
			foreach (var b in Behaviours())
				if (b.started) Messages.Send(b, "OnGUI");
			GUI.drawn = GUI.drawing;
			GUI.pressed = null;
			Input.touches.Clear();
			(Input.held, Input.keys) = (Input.keys, Input.held);
			Input.keys.Clear();
			if (mPending != null)
			{
				var lName = mPending;
				mPending = null;
				Load(lName);
			}
		}

		/// <summary>Sends OnApplicationQuit, as the engine does at quit.</summary>
		public static void Quit()
		{
			foreach (var b in Behaviours()) Messages.Send(b, "OnApplicationQuit");
		}
	}

	public enum KeyCode { Escape }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>Set by the start for the next frame.</summary>
	public static class Input
	{
		public static List<Touch> touches = new List<Touch>();
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		/// <summary>The keys of the last frame: a key in both is held, not pressed.</summary>
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
		public static Vector3 mousePosition;
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !held.Contains(key);
		public static bool GetMouseButtonDown(int button) => false;
		public static bool GetMouseButtonUp(int button) => false;
		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeSinceLevelLoad;
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
	}

	public static class SystemInfo
	{
		/// <summary>This machine's id, unless the start or a test sets another.</summary>
		public static string deviceUniqueIdentifier = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
	}

	public static class RenderSettings
	{
		public static bool fog = true;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine("log " + message);
	}

	/// <summary>Keeps what the last OnGUI pass drew: labels as they are, buttons in brackets.</summary>
	public static class GUI
	{
		public static List<string> drawn = new List<string>();
		internal static List<string> drawing = new List<string>();
		/// <summary>For the start: the caption of the button clicked in this frame.</summary>
		public static string pressed;

		public static void Label(Rect position, string text) => drawing.Add(text);

		public static bool Button(Rect position, string text)
		{
			drawing.Add("[" + text + "]");
			return text == pressed;
		}
	}
}
