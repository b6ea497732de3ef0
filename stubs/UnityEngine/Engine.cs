// Plain stand-in for the Unity engine, written from its callers in src/ and example/: the frame loop that runs the
// scripts, time, input from typed words, levels, saved settings and the view that stands in for drawing.
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// The host's side: the running scene, the builders of the levels, and the frames.
	/// </summary>
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		public static Dictionary<string, System.Action> levels = new Dictionary<string, System.Action>();

		internal static List<GameObject> prefabs = new List<GameObject>();
		internal static List<MonoBehaviour> unawakened = new List<MonoBehaviour>();
		internal static List<Object> destroys = new List<Object>();
		internal static List<string> gui = new List<string>();
		internal static string levelToLoad;

		private static List<MonoBehaviour> unstarted = new List<MonoBehaviour>();

		public static bool quit;

		/// <summary>
		/// Keeps aRoot and its children out of the running scene; their clones run.
		/// </summary>
		public static void Prefab(GameObject aRoot)
		{
			foreach (GameObject g in objects.ToArray()) {
				if (g.transform.IsUnder(aRoot.transform)) {
					objects.Remove(g);
					prefabs.Add(g);
				}
			}
		}

		/// <summary>
		/// Every object goes, and the level's builder makes the scene anew.
		/// </summary>
		public static void LoadLevel(string aName)
		{
			foreach (GameObject g in objects) {
				Gone(g);
			}
			objects.Clear();
			prefabs.Clear();
			unawakened.Clear();
			unstarted.Clear();
			destroys.Clear();
			gui.Clear();
			levels[aName]();
		}

		/// <summary>
		/// Runs aFrames frames of 1/60 s with aWords held, until the game quits.
		/// </summary>
		public static void Run(string[] aWords, int aFrames)
		{
			for (int i = 0; i < aFrames && !quit; i++) {
				Input.Next(aWords);
				Time.deltaTime = Time.timeScale / 60;
				Time.time += Time.deltaTime;

				List<MonoBehaviour> fresh = unawakened.FindAll(b => objects.Contains(b.gameObject));
				unawakened.Clear();
				foreach (MonoBehaviour b in fresh) {
					Call(b, "Awake");
				}
				unstarted.AddRange(fresh);
				foreach (MonoBehaviour b in unstarted.ToArray()) {
					if (b.enabled) {
						unstarted.Remove(b);
						b.started = true;
						Call(b, "Start");
					}
				}

				CallEnabled("FixedUpdate");
				Physics.Step(Time.deltaTime);
				CallEnabled("Update");
				gui.Clear();
				CallEnabled("OnGUI");

				foreach (Object o in destroys.ToArray()) {
					foreach (GameObject g in objects.ToArray()) {
						if (g.transform.IsUnder(((GameObject)o).transform)) {
							objects.Remove(g);
							Gone(g);
						}
					}
				}
				destroys.Clear();
				if (levelToLoad != null) {
					string level = levelToLoad;
					levelToLoad = null;
					LoadLevel(level);
				}
			}
		}

		/// <summary>
		/// What a player would see: the time, the GUI's text and each object in the scene that shows
		/// something.
		/// </summary>
		public static string View()
		{
			StringBuilder view = new StringBuilder("time " + Time.time.ToString("0.00"));
			if (Time.timeScale != 1) {
				view.Append(", time scale " + Time.timeScale);
			}
			view.AppendLine();
			if (gui.Count > 0) {
				view.AppendLine("gui: " + string.Join(" | ", gui));
			}
			foreach (GameObject g in objects) {
				List<string> shown = new List<string>();
				foreach (Component c in g.components) {
					string text = c.Shown();
					if (text != null) {
						shown.Add(text);
					}
				}
				if (shown.Count > 0) {
					Vector3 scale = g.transform.localScale;
					view.AppendLine(g.name + " at " + g.transform.position + (scale == new Vector3(1, 1, 1) ? string.Empty : " scale " + scale)
						+ ": " + string.Join("; ", shown));
				}
			}
			return view.ToString();
		}

		internal static List<T> Running<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (GameObject g in objects) {
				foreach (Component c in g.components) {
					if (c is T) {
						found.Add((T)c);
					}
				}
			}
			return found;
		}

		/// <summary>
		/// Calls aMethodName on every MonoBehaviour of aObject, enabled or not.
		/// </summary>
		internal static void CallAll(GameObject aObject, string aMethodName, params object[] aArgs)
		{
			foreach (Component c in aObject.components.ToArray()) {
				if (c is MonoBehaviour) {
					Call(c, aMethodName, aArgs);
				}
			}
		}

		private static void CallEnabled(string aMethodName)
		{
			foreach (MonoBehaviour b in Running<MonoBehaviour>()) {
				if (b.enabled && b.started) {
					Call(b, aMethodName);
				}
			}
		}

		private static void Call(Component aComponent, string aMethodName, params object[] aArgs)
		{
			MethodInfo m = aComponent.GetType().GetMethod(aMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null && m.GetParameters().Length == aArgs.Length) {
				m.Invoke(aComponent, BindingFlags.DoNotWrapExceptions, null, aArgs, null);
			}
		}

		private static void Gone(GameObject aObject)
		{
			aObject.destroyed = true;
			foreach (Component c in aObject.components) {
				c.destroyed = true;
			}
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
	}

	public enum KeyCode
	{
		Escape
	}

	/// <summary>
	/// Input from the words held in a frame; the axis table is the game's input settings.
	/// </summary>
	public static class Input
	{
		private static Dictionary<string, string[]> axes = new Dictionary<string, string[]> {
			{ "Horizontal", new string[]{"right", "left"} },
			{ "Vertical", new string[]{"up", "down"} }
		};

		private static HashSet<string> held = new HashSet<string>();
		private static HashSet<string> heldBefore = new HashSet<string>();

		internal static void Next(string[] aWords)
		{
			heldBefore = held;
			held = new HashSet<string>(aWords);
		}

		internal static bool Held(string aWord)
		{
			return held.Contains(aWord);
		}

		public static float GetAxisRaw(string aAxis)
		{
			return (Held(axes[aAxis][0]) ? 1 : 0) - (Held(axes[aAxis][1]) ? 1 : 0);
		}

		/// <summary>
		/// True on the first frame that the lower-cased name is held.
		/// </summary>
		public static bool GetButtonDown(string aButton)
		{
			string word = aButton.ToLower();
			return held.Contains(word) && !heldBefore.Contains(word);
		}

		public static bool GetKeyDown(KeyCode aKey)
		{
			return GetButtonDown(aKey.ToString());
		}
	}

	public static class Application
	{
		/// <summary>
		/// The level is loaded at the end of the frame.
		/// </summary>
		public static void LoadLevel(string aName)
		{
			Engine.levelToLoad = aName;
		}

		public static void Quit()
		{
			Engine.quit = true;
		}
	}

	/// <summary>
	/// Keeps its values in a small text file in the current folder, so that they outlive the run.
	/// </summary>
	public static class PlayerPrefs
	{
		public const string path = "PlayerPrefs.txt";

		public static int GetInt(string aKey)
		{
			int value;
			Read().TryGetValue(aKey, out value);
			return value;
		}

		public static void SetInt(string aKey, int aValue)
		{
			Dictionary<string, int> values = Read();
			values[aKey] = aValue;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> v in values) {
				lines.Add(v.Key + "=" + v.Value);
			}
			File.WriteAllLines(path, lines);
		}

		private static Dictionary<string, int> Read()
		{
			Dictionary<string, int> values = new Dictionary<string, int>();
			if (File.Exists(path)) {
				foreach (string line in File.ReadAllLines(path)) {
					string[] pair = line.Split('=');
					values[pair[0]] = int.Parse(pair[1]);
				}
			}
			return values;
		}
	}

	public static class Debug
	{
		public static void Log(object aMessage)
		{
			System.Console.WriteLine(aMessage);
		}
	}
}
