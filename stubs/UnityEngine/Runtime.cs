// A stand-in for Unity's engine: input, time, screen, saved settings, levels, and the host's part that runs the frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public enum KeyCode {

		None,
		Escape
	}

	public static class Input {

		// Set by the host for each frame; a button or key is down, or up, in one frame only.
		public static Vector3 mousePosition, acceleration;
		public static bool mouseDown;
		public static KeyCode keyDown, keyUp;

		public static bool GetMouseButtonDown (int button) => button == 0 && mouseDown;
		public static bool GetKeyDown (KeyCode key) => key == keyDown;
		public static bool GetKeyUp (KeyCode key) => key == keyUp;
	}

	public static class Screen {

		public static int width = 800, height = 480;
	}

	public static class Time {

		public static float deltaTime, timeScale = 1;
	}

	public static class Random {

		static System.Random random = new System.Random ();

		public static void InitState (int seed) => random = new System.Random (seed);

		public static int Range (int min, int max) => random.Next (min, max);
	}

	public static class Debug {

		public static void Log (object message) => Console.Error.WriteLine (message);
	}

	public static class PlayerPrefs {

		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> prefs;

		static Dictionary<string, int> Prefs => prefs ??= File.Exists (file) ? File.ReadAllLines (file).Select (l => l.Split ('=')).ToDictionary (p => p[0], p => int.Parse (p[1])) : new Dictionary<string, int> ();

		public static int GetInt (string key) => Prefs.GetValueOrDefault (key);

		public static void SetInt (string key, int value)
		{
			Prefs[key] = value;
			// Writes the file on every SetInt, whereas Unity saves on PlayerPrefs.Save or on
			// quitting.
			File.WriteAllLines (file, prefs.Select (p => p.Key + "=" + p.Value));
		}
	}

	public static class Application {

		public static int loadedLevel;

		public static void Quit () => Host.quit = true;

		public static void LoadLevel (int level) => Host.loading = level;
	}

	// The Unity player's part, for the host: the scene, its levels and its frames.
	public static class Host {

		public static bool quit;
		public static Dictionary<int, Action> levels = new Dictionary<int, Action> ();
		public static List<string> labels = new List<string> ();
		internal static List<GameObject> scene = new List<GameObject> ();
		internal static int? loading;
		static Dictionary<GameObject, float> dying = new Dictionary<GameObject, float> ();
		static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)> ();
		static float time;

		internal static IEnumerable<GameObject> Active () => scene.Where (o => o.activeInHierarchy);

		static List<T> Components<T> () => Active ().SelectMany (o => o.components.OfType<T> ()).ToList ();

		// Keeps a prefab and its children out of the scene: nothing finds them and they run nothing.
		public static GameObject Prefab (GameObject prefab)
		{
			scene.Remove (prefab);
			prefab.transform.children.ForEach (c => Prefab (c.gameObject));
			return prefab;
		}

		// Empties the scene and builds the level again with its loader.
		public static void Load (int level)
		{
			scene.ForEach (o => o.gone = true);
			scene.Clear ();
			dying.Clear ();
			contacts.Clear ();
			loading = null;
			Application.loadedLevel = level;
			levels[level] ();
		}

		internal static void Destroy (GameObject o, float t)
		{
			if (!dying.TryGetValue (o, out float due) || time + t < due)
			{
				dying[o] = time + t;
			}
		}

		static void Remove (GameObject o)
		{
			o.gone = true;
			scene.Remove (o);
			o.transform.children.ForEach (c => Remove (c.gameObject));
		}

		static void Send (IEnumerable<MonoBehaviour> behaviours, string message, params object[] args)
		{
			foreach (MonoBehaviour b in behaviours.Where (b => b && b.enabled && b.gameObject.activeInHierarchy))
			{
				b.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (b, args);
			}
		}

		static void Trigger (string message, Collider2D a, Collider2D b) => Send (a.gameObject.components.OfType<MonoBehaviour> ().ToList (), message, b);

		static void Physics (float dt)
		{
			Components<Rigidbody2D> ().ForEach (r => r.Step (dt));
			List<Collider2D> colliders = Components<Collider2D> ();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)> ();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					if (colliders[i].Touches (colliders[j]))
					{
						now.Add ((colliders[i], colliders[j]));
					}
				}
			}
			foreach ((Collider2D a, Collider2D b) in now.Except (contacts))
			{
				Trigger ("OnTriggerEnter2D", a, b);
				Trigger ("OnTriggerEnter2D", b, a);
			}
			foreach ((Collider2D a, Collider2D b) in contacts.Except (now).Where (p => p.Item1 && p.Item2))
			{
				Trigger ("OnTriggerExit2D", a, b);
				Trigger ("OnTriggerExit2D", b, a);
			}
			contacts = now;
		}

		// One frame of 0.02 s of game time; what is made during it runs from the next.
		public static void Frame ()
		{
			// A frame always lasts 0.02 s times timeScale and runs FixedUpdate at most once, while
			// Unity measures frame time and steps FixedUpdate on its own fixed clock.
			Time.deltaTime = 0.02f * Time.timeScale;
			List<MonoBehaviour> behaviours = Components<MonoBehaviour> ();
			foreach (MonoBehaviour b in behaviours.Where (b => !b.started))
			{
				// A behaviour disabled or inactive when first seen is marked started and never
				// gets Start, whereas Unity calls Start when it is first enabled.
				b.started = true;
				Send (new[] { b }, "Start");
			}
			if (Time.timeScale != 0)
			{
				Send (behaviours, "FixedUpdate");
				Physics (Time.deltaTime);
			}
			Send (behaviours, "Update");
			Components<Animator> ().Where (a => a.enabled).ToList ().ForEach (a => a.Step ());
			labels.Clear ();
			Send (behaviours, "OnGUI");
			time += Time.deltaTime;
			foreach (GameObject o in dying.Where (d => d.Value <= time).Select (d => d.Key).ToList ())
			{
				dying.Remove (o);
				o.transform.parent?.children.Remove (o.transform);
				Remove (o);
			}
			if (loading != null)
			{
				Load (loading.Value);
			}
			Input.mouseDown = false;
			Input.keyDown = Input.keyUp = KeyCode.None;
		}
	}
}
