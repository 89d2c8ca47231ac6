// Stand-in for the Unity engine: math, input, saved settings, and the components the game's scripts use.
// No sound, rendering or navigation mesh: each part keeps the state the scripts read back.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float sqrMagnitude => x * x + y * y + z * z;

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float f) => new Vector3 (a.x * f, a.y * f, a.z * f);

		public static float Distance (Vector3 a, Vector3 b)
		{
			return Mathf.Sqrt ((a - b).sqrMagnitude);
		}

		public override string ToString ()
		{
			return $"({x:F2}, {y:F2}, {z:F2})";
		}
	}

	/// <summary>
	/// Holds Euler angles in degrees; only the turn about y acts on vectors.
	/// </summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion identity => new Quaternion ();

		public static Quaternion Euler (float x, float y, float z)
		{
			return new Quaternion { eulerAngles = new Vector3 (x, y, z) };
		}

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			float a = q.eulerAngles.y / Mathf.Rad2Deg, cos = (float)System.Math.Cos (a), sin = (float)System.Math.Sin (a);
			return new Vector3 (v.x * cos + v.z * sin, v.y, v.z * cos - v.x * sin);
		}

		public override string ToString ()
		{
			return eulerAngles.ToString ();
		}
	}

	public static class Mathf
	{
		public const float Rad2Deg = 57.29578f;

		public static float Sin (float f) => (float)System.Math.Sin (f);
		public static float Sqrt (float f) => (float)System.Math.Sqrt (f);
	}

	public static class Random
	{
		static System.Random generator = new System.Random ();

		public static void InitState (int seed)
		{
			generator = new System.Random (seed);
		}

		public static int Range (int min, int max) => generator.Next (min, max);
		public static float Range (float min, float max) => min + (float)generator.NextDouble () * (max - min);
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			System.Console.WriteLine (message);
		}
	}

	public enum KeyCode
	{
		UpArrow, DownArrow, LeftArrow, RightArrow, X
	}

	public static class Input
	{
		/// <summary>
		/// The keys the host holds down.
		/// </summary>
		public static HashSet<KeyCode> held = new HashSet<KeyCode> ();

		public static bool GetKey (KeyCode key) => held.Contains (key);
	}

	/// <summary>
	/// Kept for the life of the process.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, int> values = new Dictionary<string, int> ();

		public static void SetInt (string key, int value) => values[key] = value;
		public static int GetInt (string key) => values.GetValueOrDefault (key);
		public static bool HasKey (string key) => values.ContainsKey (key);
		public static void DeleteAll () => values.Clear ();
	}

	public class HeaderAttribute : System.Attribute
	{
		public HeaderAttribute (string header)
		{
		}
	}

	/// <summary>
	/// Each step integrates that step's forces; the ground's grip is not simulated.
	/// </summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity, centerOfMass;
		public bool isKinematic;
		public float mass = 1, drag;
		Vector3 force;
		float torque, spin;

		public void AddForce (float x, float y, float z) => force += new Vector3 (x, y, z);
		public void AddRelativeForce (float x, float y, float z) => force += transform.rotation * new Vector3 (x, y, z);
		public void AddTorque (float x, float y, float z) => torque += y;

		internal void Step ()
		{
			float dt = Time.deltaTime;
			if (!isKinematic)
			{
				velocity = (velocity + force * (dt / mass)) * System.Math.Max (0, 1 - drag * dt);
				transform.position += velocity * dt;
				// Turns only while a torque is applied, at most 7 rad/s.
				spin = torque == 0 ? 0 : System.Math.Clamp (spin + torque / mass * dt, -7, 7);
				transform.rotation.eulerAngles.y += spin * dt * Mathf.Rad2Deg;
			}
			force = new Vector3 ();
			torque = 0;
		}
	}

	public class Collider : Component
	{
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public class MeshRenderer : Component
	{
	}

	public class Camera : Component
	{
		public float fieldOfView = 60;
	}

	/// <summary>
	/// No sound device: counts its plays.
	/// </summary>
	public class AudioSource : Component
	{
		public float pitch = 1;
		public int plays;

		public void Play () => plays++;
	}

	public class Animator : Component
	{
		Dictionary<string, int> values = new Dictionary<string, int> ();

		public void SetInteger (string name, int value) => values[name] = value;
		public int GetInteger (string name) => values.GetValueOrDefault (name);
	}

	/// <summary>
	/// No navigation mesh: each frame it moves its object straight toward the destination.
	/// </summary>
	public class NavMeshAgent : Component
	{
		public float speed = 3.5f, angularSpeed = 120;
		Vector3? destination;

		public void SetDestination (Vector3 target) => destination = target;

		void Update ()
		{
			if (destination is Vector3 d)
			{
				var way = d - transform.position;
				float left = Mathf.Sqrt (way.sqrMagnitude), step = speed * Time.deltaTime;
				transform.position = step >= left ? d : transform.position + way * (step / left);
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}
}
