// Stand-in for the Unity engine (UnityEngine): the frame loop, lifecycle messages, coroutines, scenes, time, input, GUI, PlayerPrefs and the log.
// Engine is what the player drives: it registers and loads scenes and runs one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static List<GameObject> roots = new List<GameObject>();
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static bool loading;
		internal static int frame;
		internal static string sceneToLoad;

		internal static IEnumerable<GameObject> Active()
		{
			return roots.ToArray().SelectMany(Active);
		}

		static IEnumerable<GameObject> Active(GameObject g)
		{
			return g.activeSelf ? new[] { g }.Concat(g.transform.children.ToArray().SelectMany(c => Active(c.gameObject))) : new GameObject[0];
		}

		public static void LoadScene(string name)
		{
			foreach (GameObject g in roots.ToArray())
				Remove(g);
			coroutines.Clear();
			destroys.Clear();
			loading = true;
			scenes[name]();
			loading = false;
			foreach (GameObject g in roots.ToArray())
				Enable(g);
		}

		/// <summary>
		/// Each frame here lasts exactly 1/60 s, runs FixedUpdate exactly once and sends no
		/// LateUpdate. In Unity, frame time varies and FixedUpdate follows its own fixed step.
		/// </summary>
		public static void Frame()
		{
			frame++;
			Time.deltaTime = 1 / 60f;
			Time.time = frame / 60f;
			foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
				if (Live(b))
				{
					b.started = true;
					Call(b, "Start");
				}
			Send("FixedUpdate");
			foreach (Rigidbody r in Active().SelectMany(g => g.components).OfType<Rigidbody>())
				r.Step();
			Send("Update");
			foreach (Coroutine c in coroutines.ToArray())
				Step(c);
			// Sent once a frame here; Unity calls OnGUI once for each GUI event, several times a
			// frame.
			Send("OnGUI");
			foreach (KeyValuePair<Object, float> d in destroys.Where(d => d.Value <= Time.time).ToArray())
			{
				destroys.Remove(d);
				Remove(d.Key);
			}
			Input.keysDown.Clear();
			Input.keysUp.Clear();
			if (sceneToLoad != null)
			{
				string name = sceneToLoad;
				sceneToLoad = null;
				LoadScene(name);
			}
		}

		static MonoBehaviour[] Behaviours()
		{
			return Active().SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray();
		}

		static bool Live(MonoBehaviour b)
		{
			return b && b.enabled && b.gameObject.activeInHierarchy;
		}

		static void Send(string message)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && Live(b))
					Call(b, message);
		}

		// Awake once, OnEnable each time the object becomes active in the hierarchy
		internal static void Enable(GameObject g)
		{
			foreach (MonoBehaviour b in Active(g).SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray())
				Wake(b);
		}

		internal static void Wake(MonoBehaviour b)
		{
			if (loading)
				return;
			if (!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake");
			}
			Call(b, "OnEnable");
		}

		// Calls a script's method by name, public or private; a result that is a coroutine is run as one
		internal static void Call(MonoBehaviour b, string name, object arg = null)
		{
			MethodInfo m;
			string key = b.GetType().FullName + "." + name;
			if (!methods.TryGetValue(key, out m))
				methods[key] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return;
			try
			{
				IEnumerator routine = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }) as IEnumerator;
				if (routine != null)
					StartCoroutine(b, routine);
			}
			catch (TargetInvocationException e)
			{
				Exception(e.InnerException);
			}
		}

		static void Exception(Exception e)
		{
			Console.WriteLine("Exception: " + e);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Next(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			object wait = c.routine.Current;
			if (!c.owner || !c.owner.gameObject.activeInHierarchy)
				End(c);
			else if (frame > c.frame && (wait is WaitForSeconds ? Time.time >= c.time + ((WaitForSeconds)wait).seconds - 0.0001f
				: wait is Coroutine ? ((Coroutine)wait).done
				: !(wait is AsyncOperation)))
				Next(c);
		}

		static void Next(Coroutine c)
		{
			c.frame = frame;
			c.time = Time.time;
			try
			{
				if (!c.routine.MoveNext())
					End(c);
			}
			catch (Exception e)
			{
				End(c);
				Exception(e);
			}
		}

		static void End(Coroutine c)
		{
			c.done = true;
			coroutines.Remove(c);
		}

		internal static void Destroy(Object obj, float t)
		{
			if (obj != null)
				destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		/// <summary>
		/// Sends no OnDisable or OnDestroy to the scripts it removes, unlike Unity.
		/// </summary>
		static void Remove(Object obj)
		{
			GameObject g = obj as GameObject;
			Component c = obj as Component;
			if (g != null)
			{
				g.transform.SetParent(null);
				roots.Remove(g);
				foreach (Component k in g.transform.Tree().SelectMany(o => o.components))
					k.destroyed = k.gameObject.destroyed = true;
			}
			else if (c != null)
				c.gameObject.components.Remove(c);
			obj.destroyed = true;
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal int frame;
		internal float time;
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	// Done when the next scene has replaced the old one
	public class AsyncOperation
	{
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime;
	}

	public enum KeyCode
	{
		A, B, C, D, E, G, L, M, O, P, Q, R, S, T, W,
		Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7,
		Escape, Plus, Minus, KeypadPlus, KeypadMinus
	}

	public static class Input
	{
		public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		public static Vector3 mousePosition;

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return keysUp.Contains(key);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed portrait size in this stub; Unity reports the real screen or window size.
		/// </summary>
		public static int width = 480;
		public static int height = 800;
	}

	public static class Application
	{
		public static string dataPath;

		public static AsyncOperation LoadLevelAsync(string name)
		{
			// The scene is swapped synchronously at the end of the current frame, unlike Unity,
			// which loads it in the background over later frames.
			Engine.sceneToLoad = name;
			return new AsyncOperation();
		}

		public static void OpenURL(string url)
		{
			// Prints the address instead of opening it, unlike Unity, which opens it in a browser.
			Console.WriteLine("OpenURL " + url);
		}

		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			Environment.Exit(0);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	// Kept in a plain text file, one "int|string <tab> key <tab> value" a line, written by Save
	public static class PlayerPrefs
	{
		public static SortedDictionary<string, object> values = new SortedDictionary<string, object>();
		static string file;

		public static void Load(string path)
		{
			file = path;
			values.Clear();
			if (File.Exists(path))
				foreach (string[] line in File.ReadAllLines(path).Select(l => l.Split('\t')))
					values[line[1]] = line[0] == "int" ? (object)int.Parse(line[2]) : line[2];
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			object v;
			return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			object v;
			return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static void SetString(string key, string value)
		{
			values[key] = value;
		}

		public static void Save()
		{
			File.WriteAllLines(file, values.Select(p => (p.Value is int ? "int" : "string") + "\t" + p.Key + "\t" + p.Value));
		}
	}

	public class GUISkin : Object
	{
	}

	public class GUIContent
	{
		public string text, tooltip;

		public GUIContent(string text, string tooltip)
		{
			this.text = text;
			this.tooltip = tooltip;
		}
	}

	// Immediate mode: a button is pressed once for the label or tooltip the player names; a text field returns what the player typed
	public static class GUI
	{
		public static GUISkin skin;
		public static string tooltip = "";
		public static string pressed, typed;

		public delegate void WindowFunction(int id);

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			func(id);
			return clientRect;
		}

		/// <summary>
		/// Draws nothing in this stub, unlike Unity.
		/// </summary>
		public static void Label(Rect position, string text)
		{
		}

		public static bool Button(Rect position, string text)
		{
			return Button(position, new GUIContent(text, ""));
		}

		public static bool Button(Rect position, GUIContent content)
		{
			if (pressed == null || pressed != content.text && pressed != content.tooltip)
				return false;
			pressed = null;
			return true;
		}

		public static string TextField(Rect position, string text, int maxLength)
		{
			if (typed == null)
				return text;
			text = typed.Length > maxLength ? typed.Substring(0, maxLength) : typed;
			typed = null;
			return text;
		}
	}
}
