// A plain stand-in for the game engine (UnityEngine), not the engine: the frame loop, triggers,
// time, input, saved settings, random numbers and the log, with only the members that the game's
// scripts and the example call.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>What the engine does each frame; the host calls Step with a fixed time step.</summary>
	public static class Engine
	{
		/// <summary>Empties the scene and starts time again, for a new scene.</summary>
		public static void Clear ()
		{
			GameObject.scene.Clear ();
			Time.time = 0;
		}

		/// <summary>Start once before the first Update, the Updates of objects active in their hierarchy,
		/// then the due invokes and coroutines, then the triggers. The input lasts one frame.</summary>
		public static void Step (float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (MonoBehaviour b in Behaviours ())
				if (!b.started && b.gameObject.activeInHierarchy) {
					b.started = true;
					Send (b, "Start");
				}
			foreach (MonoBehaviour b in Behaviours ())
				if (b.started && b.gameObject.activeInHierarchy)
					Send (b, "Update");
			foreach (MonoBehaviour b in Behaviours ())
				if (b.gameObject.activeInHierarchy)
					b.RunWaiting ();
			foreach (GameObject g in GameObject.scene.ToArray ())
				if (g.GetComponent<CharacterController> () is CharacterController c && c.detectCollisions && g.activeInHierarchy)
					Touch (c);
			Input.buttonDown = Input.buttonUp = false;
		}

		/// <summary>Each collider that starts to overlap the controller sends OnTriggerEnter once to the controller's object.</summary>
		static void Touch (CharacterController controller)
		{
			List<Collider> now = new List<Collider> ();
			foreach (GameObject g in GameObject.scene)
				foreach (Component c in g.components)
					if (c is Collider other && other != controller && g.activeInHierarchy && controller.Overlaps (other))
						now.Add (other);
			foreach (Collider other in now)
				if (!controller.touching.Contains (other))
					foreach (Component c in controller.gameObject.components.ToArray ())
						Send (c, "OnTriggerEnter", other);
			controller.touching = now;
		}

		static List<MonoBehaviour> Behaviours ()
		{
			List<MonoBehaviour> all = new List<MonoBehaviour> ();
			foreach (GameObject g in GameObject.scene)
				foreach (Component c in g.components)
					if (c is MonoBehaviour b)
						all.Add (b);
			return all;
		}

		internal static void Send (object target, string method, params object[] args)
		{
			target.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (target, args);
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
	}

	/// <summary>A touch, reported as mouse button 0; the host sets it for one frame.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool buttonDown, buttonUp;

		public static bool GetMouseButtonDown (int button)
		{
			return button == 0 && buttonDown;
		}

		public static bool GetMouseButtonUp (int button)
		{
			return button == 0 && buttonUp;
		}
	}

	/// <summary>Saved settings, kept in memory.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key)
		{
			return ints.TryGetValue (key, out int value) ? value : 0;
		}

		public static void SetInt (string key, int value)
		{
			ints [key] = value;
		}

		public static void DeleteAll ()
		{
			ints.Clear ();
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random (0);

		public static void InitState (int seed)
		{
			random = new System.Random (seed);
		}

		public static float value { get { return (float)random.NextDouble (); } }

		/// <summary>An int from min up to, not including, max.</summary>
		public static int Range (int min, int max)
		{
			return random.Next (min, max);
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			System.Console.Error.WriteLine (message);
		}
	}
}
