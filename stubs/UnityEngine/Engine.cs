// Stand-in for the Unity engine: the scene, its objects and scripts, scene loading and the frame loop.
// Only what the game's scripts and the host program call; no rendering.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public override string ToString ()
		{
			return this is Component c ? c.gameObject.name : name;
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			var from = (GameObject)original;
			var copy = new GameObject (from.name + "(Clone)") { tag = from.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.localScale = from.transform.localScale;
			foreach (var c in from.components.Skip (1))
			{
				var k = (Component)c.MemberwiseClone ();
				k.gameObject = copy;
				copy.components.Add (k);
			}
			copy.Wake ();
			return copy;
		}

		public static void Destroy (Object obj)
		{
			if (obj is Component c)
			{
				c.gameObject.components.Remove (c);
			}
			else
			{
				Engine.objects.Remove ((GameObject)obj);
			}
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component> ();

		/// <summary>
		/// A prefab stays outside the scene: not found, not updated, only copied.
		/// </summary>
		public GameObject (string name, bool prefab = false)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			if (!prefab)
			{
				Engine.objects.Add (this);
			}
		}

		public bool activeSelf { get; private set; } = true;

		public T AddComponent<T> () where T : Component, new ()
		{
			var c = new T { gameObject = this };
			components.Add (c);
			return c;
		}

		public T[] GetComponents<T> ()
		{
			return components.OfType<T> ().ToArray ();
		}

		public T GetComponent<T> ()
		{
			return GetComponents<T> ().FirstOrDefault ();
		}

		public bool CompareTag (string tag)
		{
			return this.tag == tag;
		}

		public void SetActive (bool value)
		{
			bool wake = value && !activeSelf && Engine.objects.Contains (this);
			activeSelf = value;
			if (wake)
			{
				Wake ();
			}
		}

		/// <summary>
		/// Calls the method on each script that has it; one with no parameter is called without the value.
		/// </summary>
		public void SendMessage (string method, object value = null)
		{
			foreach (var c in components.ToArray ())
			{
				c.Call (method, value);
			}
		}

		internal void Wake ()
		{
			foreach (var c in components.ToArray ())
			{
				if (!c.awake)
				{
					c.awake = true;
					c.Call ("Awake");
				}
				c.Call ("OnEnable");
			}
		}

		public static GameObject Find (string name)
		{
			return Engine.objects.FirstOrDefault (o => o.activeSelf && o.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return Engine.objects.Where (o => o.activeSelf && o.tag == tag).ToArray ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awake, started;

		public Transform transform => gameObject.transform;

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		public bool CompareTag (string tag)
		{
			return gameObject.CompareTag (tag);
		}

		internal void Call (string method, object value = null)
		{
			var m = GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke (this, m.GetParameters ().Length == 0 ? null : new[] { value });
		}
	}

	public class MonoBehaviour : Component
	{
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		public void Rotate (float x, float y, float z)
		{
			rotation.eulerAngles += new Vector3 (x, y, z);
		}

		/// <summary>
		/// Turns about y only, so that forward points at the target.
		/// </summary>
		public void LookAt (Transform target)
		{
			var d = target.position - position;
			rotation = Quaternion.Euler (0, (float)System.Math.Atan2 (d.x, d.z) * Mathf.Rad2Deg, 0);
		}
	}

	/// <summary>
	/// The host's side of the engine: the scene's objects, the scenes it can load, and the frame loop.
	/// </summary>
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject> ();
		public static Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action> ();

		/// <summary>
		/// FixedUpdate and one physics step, then Start where due and Update, on every active object.
		/// </summary>
		public static void Frame (float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Each (c => c.Call ("FixedUpdate"));
			Each (c => (c as Rigidbody)?.Step ());
			Each (c =>
			{
				if (!c.started)
				{
					c.started = true;
					c.Call ("Start");
				}
			});
			Each (c => c.Call ("Update"));
		}

		static void Each (System.Action<Component> act)
		{
			foreach (var go in objects.ToArray ())
			{
				foreach (var c in go.components.ToArray ())
				{
					if (go.activeSelf && objects.Contains (go) && go.components.Contains (c))
					{
						act (c);
					}
				}
			}
		}
	}

	public static class Application
	{
		public static bool isMobilePlatform;
		public static string loadedLevelName;

		public static void LoadLevel (string name)
		{
			var build = Engine.scenes[name];
			Engine.objects.Clear ();
			loadedLevelName = name;
			build ();
			foreach (var go in Engine.objects.ToArray ())
			{
				if (go.activeSelf)
				{
					go.Wake ();
				}
			}
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
		public static float time;
	}
}
