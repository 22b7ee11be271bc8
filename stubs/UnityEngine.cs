// Plain stand-in for the Unity engine: the members the scripts call, and Loop, the engine's frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward => new Vector3 (0, 0, 1);
		public static Vector3 right => new Vector3 (1, 0, 0);
		public float magnitude => MathF.Sqrt (x * x + y * y + z * z);
		public Vector3 normalized => this * (1 / magnitude);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => a + b * -1;
		public static Vector3 operator * (Vector3 a, float f) => new Vector3 (a.x * f, a.y * f, a.z * f);
		public override string ToString () => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public enum KeyCode { UpArrow, DownArrow, LeftArrow, RightArrow, KeypadEnter, C, R, T, Escape }

	public enum RigidbodyConstraints { None = 0, FreezePositionX = 1, FreezePositionZ = 2, FreezeAll = 3 }

	public static class Time
	{
		/// <summary>
		/// Fixed at 1/60 in this stub, so 60 frames are always one second; in Unity, deltaTime
		/// varies from frame to frame.
		/// </summary>
		public static readonly float deltaTime = 1f / 60;
		internal static int frames;
		public static float time => frames * deltaTime;
	}

	public static class Input
	{
		internal static HashSet<KeyCode> now = new (), last = now;
		public static bool GetKey (KeyCode key) => now.Contains (key);
		public static bool GetKeyUp (KeyCode key) => last.Contains (key) && !now.Contains (key);
	}

	public static class Application
	{
		public static bool isPlaying = true;
		public static void Quit () => isPlaying = false;
	}

	public class GameObject
	{
		public string name;
		public Transform transform;
		internal List<Component> components = new ();
		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Loop.objects.Add (this);
		}
		public T AddComponent<T> () where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add (c);
			return c;
		}
		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
	}

	public class Component
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string name => gameObject.name;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		internal virtual void Step () { }
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public void Invoke (string methodName, float time) => Loop.invokes.Add ((this, methodName, Time.frames + (int)MathF.Round (time / Time.deltaTime)));
		public static void print (object message) => Console.WriteLine (message);
		internal void Call (string method) => GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, null);
	}

	public class Transform : Component
	{
		public Vector3 position, eulerAngles;
		// Yaw about y, then pitch about x.
		public Vector3 forward {
			get {
				float yaw = eulerAngles.y * MathF.PI / 180, pitch = eulerAngles.x * MathF.PI / 180;
				return new Vector3 (MathF.Sin (yaw) * MathF.Cos (pitch), -MathF.Sin (pitch), MathF.Cos (yaw) * MathF.Cos (pitch));
			}
		}
		public void LookAt (Vector3 point)
		{
			var d = point - position;
			eulerAngles.x = MathF.Atan2 (-d.y, MathF.Sqrt (d.x * d.x + d.z * d.z)) * 180 / MathF.PI;
			eulerAngles.y = MathF.Atan2 (d.x, d.z) * 180 / MathF.PI;
		}
		public void Rotate (float x, float y, float z) { eulerAngles += new Vector3 (x, y, z); }
	}

	// Mass 1: a force adds itself to the velocity.
	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;
		public Vector3 position { get => transform.position; set => transform.position = value; }
		public RigidbodyConstraints constraints {
			// Here setting constraints only zeroes the current x or z velocity once. Unity keeps
			// the position frozen on those axes for as long as the constraint is set.
			set {
				if (value.HasFlag (RigidbodyConstraints.FreezePositionX)) velocity.x = 0;
				if (value.HasFlag (RigidbodyConstraints.FreezePositionZ)) velocity.z = 0;
			}
		}
		/// <summary>
		/// This adds the whole force, as ForceMode.VelocityChange would. Unity's default
		/// ForceMode.Force adds force times the fixed time step divided by the mass.
		/// </summary>
		public void AddForce (Vector3 force) { if (!isKinematic) velocity += force; }
		internal override void Step () { if (!isKinematic) position += velocity * Time.deltaTime; }
	}

	// A sphere of radius 0.5.
	public class Collider : Behaviour { }
	public class CharacterController : Collider { }
	public struct RaycastHit { public Transform transform; }
	public class Collision { }

	public static class Physics
	{
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = new ();
			var d = direction.normalized;
			foreach (var c in Loop.All<Collider> ()) {
				var o = c.transform.position - origin;
				float along = o.x * d.x + o.y * d.y + o.z * d.z, miss = (o - d * along).magnitude;
				if (!c.enabled || o.magnitude <= 0.5f || along <= 0 || miss > 0.5f) continue;
				float at = along - MathF.Sqrt (0.25f - miss * miss);
				if (at <= maxDistance) { maxDistance = at; hit.transform = c.transform; }
			}
			return hit.transform != null;
		}
	}

	public class Animator : Component
	{
		public string state;
		public void Play (string stateName) { state = stateName; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		/// <summary>
		/// Here the system plays until Stop is called, while a non-looping Unity particle system
		/// stops by itself after its duration.
		/// </summary>
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	/// <summary>
	/// Every clip lasts one second in this stub; in Unity, length is the real duration of the clip.
	/// </summary>
	public class AudioClip { public string name; public float length = 1; }

	public class AudioSource : Component
	{
		float until = -1;
		public bool isPlaying => Time.time < until;
		public void PlayOneShot (AudioClip clip)
		{
			Console.WriteLine (name + " plays " + clip.name);
			until = Time.time + clip.length;
		}
	}

	public static class Loop
	{
		internal static List<GameObject> objects = new ();
		internal static List<(MonoBehaviour script, string method, int frame)> invokes = new ();
		internal static List<T> All<T> () => objects.SelectMany (o => o.components).OfType<T> ().ToList ();

		// One frame with these keys held.
		public static void Frame (IEnumerable<KeyCode> held)
		{
			Input.last = Input.now;
			Input.now = new (held);
			// Start runs here even for disabled scripts, whereas Unity calls Start only once a
			// script is enabled.
			foreach (var s in All<MonoBehaviour> ().Where (s => !s.started)) {
				s.started = true;
				s.Call ("Start");
			}
			foreach (var s in All<MonoBehaviour> ().Where (s => s.enabled))
				s.Call ("Update");
			Time.frames++;
			foreach (var i in invokes.Where (i => i.frame <= Time.frames).ToList ()) {
				invokes.Remove (i);
				i.script.Call (i.method);
			}
			All<Component> ().ForEach (c => c.Step ());
		}

		// Empties the scene and resets time, keys and the quit flag.
		public static void Clear ()
		{
			objects.Clear ();
			invokes.Clear ();
			Time.frames = 0;
			Input.last = Input.now = new ();
			Application.isPlaying = true;
		}
	}
}

namespace UnityEngine.AI
{
	// Walks straight toward its destination at 3.5 units/s while enabled.
	public class NavMeshAgent : Behaviour
	{
		Vector3? destination;
		public void SetDestination (Vector3 target) { destination = target; }
		internal override void Step ()
		{
			if (!enabled || destination == null) return;
			var d = destination.Value - transform.position;
			transform.position += d * MathF.Min (1, 3.5f * Time.deltaTime / d.magnitude);
		}
	}
}

namespace UnityEngine.UI { }
