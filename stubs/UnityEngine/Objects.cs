// A plain stand-in for the game engine (UnityEngine), not the engine: the scene's objects and
// components, with only the members that the game's scripts and the example call.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>Copies the object, its components' field values and its children into the scene.</summary>
		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation)
		{
			// The rotation argument is ignored here, while Unity applies it to the copy.
			GameObject copy = original.Copy (null);
			copy.transform.position = position;
			return copy;
		}

		public static void Destroy (GameObject obj)
		{
			// The object leaves the scene at once, while Unity delays destruction until after the
			// current Update loop.
			obj.transform.parent = null;
			obj.Remove ();
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> scene = new List<GameObject> ();
		internal readonly List<Component> components = new List<Component> ();
		public readonly Transform transform;
		public string tag = "Untagged";
		bool active = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform (this);
			scene.Add (this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			active = value;
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			return (T)Add (new T (), null);
		}

		/// <summary>Awake comes once the component is made, after the copied values when it is a copy.</summary>
		Component Add (Component component, Component original)
		{
			component.gameObject = this;
			components.Add (component);
			// Every instance field is copied, private and internal ones too, and references keep
			// pointing at the original's objects. Unity copies only serialized fields and points
			// references inside the copied hierarchy at the copies.
			for (System.Type t = component.GetType (); original != null && t != typeof (MonoBehaviour) && t != typeof (Component); t = t.BaseType)
				foreach (FieldInfo field in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					field.SetValue (component, field.GetValue (original));
			// Awake is sent at once, even on an inactive object, unlike Unity, which waits until
			// the object becomes active.
			Engine.Send (component, "Awake");
			return component;
		}

		internal GameObject Copy (Transform parent)
		{
			GameObject copy = new GameObject (name) { tag = tag, active = active };
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			foreach (Transform child in transform.children)
				child.gameObject.Copy (copy.transform);
			foreach (Component component in components)
				copy.Add ((Component)System.Activator.CreateInstance (component.GetType ()), component);
			return copy;
		}

		internal void Remove ()
		{
			scene.Remove (this);
			active = false;
			foreach (Transform child in transform.children)
				child.gameObject.Remove ();
		}

		public T GetComponent<T> () where T : Component
		{
			foreach (Component component in components)
				if (component is T found)
					return found;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return scene.FindAll (g => g.tag == tag && g.activeInHierarchy).ToArray ();
		}
	}

	/// <summary>Position is kept relative to the parent, so children move with it. No rotation or scale is applied to it.</summary>
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Vector3 eulerAngles;
		internal readonly List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		internal Transform (GameObject owner)
		{
			gameObject = owner;
		}

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 keep = position;
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
				position = keep;
			}
		}

		public Transform FindChild (string childName)
		{
			return children.Find (c => c.gameObject.name == childName);
		}

		/// <summary>Turns a direction by the object's turn about the y axis.</summary>
		public Vector3 TransformDirection (Vector3 direction)
		{
			double a = eulerAngles.y * System.Math.PI / 180;
			float cos = (float)System.Math.Cos (a), sin = (float)System.Math.Sin (a);
			return new Vector3 (direction.x * cos + direction.z * sin, direction.y, direction.z * cos - direction.x * sin);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		readonly List<Waiting> waiting = new List<Waiting> ();

		class Waiting
		{
			public IEnumerator routine;
			public string method;
			public float at;
		}

		public static void print (object message)
		{
			Debug.Log (message);
		}

		public void StartCoroutine (IEnumerator routine)
		{
			Resume (new Waiting { routine = routine });
		}

		public void Invoke (string methodName, float time)
		{
			waiting.Add (new Waiting { method = methodName, at = Time.time + time });
		}

		public void CancelInvoke (string methodName)
		{
			waiting.RemoveAll (w => w.method == methodName);
		}

		/// <summary>Runs the invokes that are due and resumes the coroutines whose wait is over.</summary>
		internal void RunWaiting ()
		{
			foreach (Waiting w in waiting.ToArray ()) {
				if (w.at >= Time.time || !waiting.Contains (w))
					continue;
				if (w.method == null) {
					Resume (w);
				} else {
					waiting.Remove (w);
					Engine.Send (this, w.method);
				}
			}
		}

		void Resume (Waiting w)
		{
			waiting.Remove (w);
			if (w.routine.MoveNext ()) {
				w.at = Time.time + ((w.routine.Current as WaitForSeconds)?.seconds ?? 0);
				waiting.Add (w);
			}
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>A box of the given size around its object's position.</summary>
	public class Collider : Component
	{
		public Vector3 size;

		internal bool Overlaps (Collider other)
		{
			Vector3 d = transform.position - other.transform.position, s = (size + other.size) * 0.5f;
			return Mathf.Abs (d.x) < s.x && Mathf.Abs (d.y) < s.y && Mathf.Abs (d.z) < s.z;
		}
	}

	public class CharacterController : Collider
	{
		public bool isGrounded;
		public bool detectCollisions = true;
		internal List<Collider> touching = new List<Collider> ();

		/// <summary>Moves, stopping at the ground (y = 0).</summary>
		public void Move (Vector3 motion)
		{
			// Only the ground at y = 0 stops the move, unlike Unity's CharacterController, which
			// other colliders in its way also stop.
			Vector3 p = transform.position + motion;
			isGrounded = p.y <= 0;
			if (isGrounded)
				p.y = 0;
			transform.position = p;
		}
	}

	public class Animator : Component
	{
		public string state;

		public void Play (string stateName)
		{
			state = stateName;
		}
	}

	public class AudioSource : Component
	{
		// No sound is played.
		public void Play ()
		{
		}
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;
	}

	public class Material
	{
		readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4> ();

		public void SetVector (string name, Vector4 vector)
		{
			vectors [name] = vector;
		}

		public Vector4 GetVector (string name)
		{
			return vectors [name];
		}
	}
}
