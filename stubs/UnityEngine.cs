// Stand-in for the Unity engine, which these machines lack: only the members the scripts and the example call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 zero => default;
		public static implicit operator N.Vector3(Vector3 v) => new(v.x, v.y, v.z);
		public static implicit operator Vector3(N.Vector3 v) => new(v.X, v.Y, v.Z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => (N.Vector3)a + (N.Vector3)b;
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => N.Vector3.Lerp(a, b, Math.Clamp(t, 0, 1));
		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public record struct Quaternion(N.Quaternion q)
	{
		// Unity's order: z, then x, then y.
		public static Quaternion Euler(float x, float y, float z) => new(N.Quaternion.CreateFromYawPitchRoll(y * Transform.Deg, x * Transform.Deg, z * Transform.Deg));
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => new(N.Quaternion.Lerp(a.q, b.q, Math.Clamp(t, 0, 1)));
		public static Vector3 operator *(Quaternion r, Vector3 v) => N.Vector3.Transform(v, r.q);
	}

	public class GameObject
	{
		public string name, tag = "Untagged";
		public bool activeSelf = true;
		public readonly Transform transform;
		internal List<Component> components = new();
		public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); Engine.objects.Add(this); }
		public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public void SetActive(bool value) => activeSelf = value;
		public override string ToString() => name;
	}

	public class Component
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		internal const float Deg = MathF.PI / 180;
		public Vector3 position;
		public Quaternion rotation = Quaternion.Euler(0, 0, 0);
		readonly List<Transform> children = new();
		public Vector3 forward => rotation * new Vector3(0, 0, 1);
		public Vector3 eulerAngles
		{
			get
			{
				N.Vector3 f = forward, up = rotation * new Vector3(0, 1, 0), right = rotation * new Vector3(1, 0, 0);
				return new Vector3(Wrap(MathF.Asin(Math.Clamp(-f.Y, -1, 1))), Wrap(MathF.Atan2(f.X, f.Z)), Wrap(MathF.Atan2(right.Y, up.Y)));
			}
			set => rotation = Quaternion.Euler(value.x, value.y, value.z);
		}
		static float Wrap(float radians) => (radians / Deg % 360 + 360) % 360;
		public void Translate(Vector3 v) => position += rotation * v;
		/// <summary>
		/// Only records the child; unlike Unity, the child's position does not become relative to
		/// the parent or follow it.
		/// </summary>
		public void SetParent(Transform parent) => parent.children.Add(this);
		public Transform FindChild(string name) => children.Find(c => c.gameObject.name == name);
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour
	{
		internal bool awake;
		public static void print(object message) => Console.WriteLine(message);
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine(this, routine);
			if (c.Next()) Engine.routines.Add(c);
			return c;
		}
		public void StopAllCoroutines() => Engine.routines.RemoveAll(c => c.owner == this);
		internal void Send(string message, params object[] args) =>
			GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
	}

	public record Coroutine(MonoBehaviour owner, IEnumerator routine)
	{
		internal float wake;
		// Runs to the next yield; false at the end.
		internal bool Next()
		{
			if (!routine.MoveNext()) return false;
			wake = Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0);
			return true;
		}
	}

	public record WaitForSeconds(float seconds);

	public class HideInInspector : Attribute { }

	public class Collider : Behaviour
	{
		public bool isTrigger;
		public Vector3 size = new(1, 1, 1);
		/// <summary>
		/// An axis-aligned box at the position that ignores rotation, unlike Unity's BoxCollider,
		/// which turns with its transform.
		/// </summary>
		internal N.Vector3 min => (N.Vector3)transform.position - (N.Vector3)size / 2;
		internal N.Vector3 max => min + (N.Vector3)size;
	}

	public class Rigidbody : Component
	{
		internal N.Vector3 velocity;
		/// <summary>
		/// There is no mass (it is taken as 1), gravity, drag or collision; unlike Unity, the
		/// velocity only carries the body forward in Step.
		/// </summary>
		public void AddForce(Vector3 force) => velocity += (N.Vector3)force * Time.fixedDeltaTime;
	}

	/// <summary>
	/// The first Camera on any active object, where Unity takes the first enabled one tagged
	/// MainCamera.
	/// </summary>
	public class Camera : Behaviour { public static Camera main => Engine.All<Camera>().FirstOrDefault(); }

	public class MeshRenderer : Component
	{
		/// <summary>
		/// A 30 degree cone around Camera.main's forward, tested at the object's centre, unlike
		/// Unity, which checks the bounds against any camera's view.
		/// </summary>
		public bool isVisible => N.Vector3.Dot(N.Vector3.Normalize((N.Vector3)transform.position - (N.Vector3)Camera.main.transform.position),
			Camera.main.transform.forward) >= MathF.Cos(30 * Transform.Deg);
	}

	public record struct Ray(Vector3 origin, Vector3 direction);

	public struct RaycastHit { public Transform transform; }

	public static class Physics
	{
		// The nearest box the ray enters within the distance.
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = default;
			foreach (var c in Engine.Colliders())
			{
				N.Vector3 a = (c.min - ray.origin) / ray.direction, b = (c.max - ray.origin) / ray.direction;
				N.Vector3 near = N.Vector3.Min(a, b), far = N.Vector3.Max(a, b);
				float enter = Math.Max(near.X, Math.Max(near.Y, near.Z)), exit = Math.Min(far.X, Math.Min(far.Y, far.Z));
				if (enter > 0 && enter <= exit && enter <= distance) { distance = enter; hit.transform = c.transform; }
			}
			return hit.transform != null;
		}
	}

	public enum KeyCode { E, Escape }

	public static class Input
	{
		public static HashSet<KeyCode> keys = new();
		public static Dictionary<string, float> axes = new();
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
		public static float GetAxis(string name) => axes.GetValueOrDefault(name);
	}

	public static class Time { public static float deltaTime, time, fixedDeltaTime = 0.02f; }

	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static readonly Dictionary<string, int> prefs = File.Exists(file)
			? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new();
		public static bool HasKey(string key) => prefs.ContainsKey(key);
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static int GetInt(string key) => prefs.GetValueOrDefault(key);
		public static void DeleteAll() => prefs.Clear();
		public static void Save() => File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
	}

	// The host's frame loop.
	public static class Engine
	{
		public static readonly List<GameObject> objects = new();
		internal static readonly List<Coroutine> routines = new();
		static HashSet<(Collider, Collider)> touching = new();

		public static void Reset() { objects.Clear(); routines.Clear(); }

		// The components of active objects.
		internal static List<T> All<T>() => objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToList();
		internal static List<Collider> Colliders() => All<Collider>().FindAll(c => c.enabled);

		public static void Step(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			var waiting = routines.ToList();
			// Only Awake, Update and trigger messages are ever sent; Unity would also call Start,
			// OnEnable and the like, which never run here.
			foreach (var b in All<MonoBehaviour>().FindAll(b => !b.awake)) { b.awake = true; b.Send("Awake"); }
			foreach (var body in All<Rigidbody>())
				body.transform.position = (N.Vector3)body.transform.position + body.velocity * deltaTime;
			Triggers();
			foreach (var b in All<MonoBehaviour>().FindAll(b => b.enabled)) b.Send("Update");
			foreach (var c in waiting.Where(c => routines.Contains(c) && Time.time >= c.wake))
				if (!c.Next()) routines.Remove(c);
			Input.keys.Clear(); Input.axes.Clear();
		}

		static void Triggers()
		{
			var colliders = Colliders();
			var now = new HashSet<(Collider, Collider)>();
			// Overlapping boxes send trigger messages with no Rigidbody on either side, which
			// Unity requires.
			foreach (var t in colliders.Where(c => c.isTrigger))
				foreach (var other in colliders.Where(o => o.gameObject != t.gameObject))
				{
					var overlap = N.Vector3.Min(t.max, other.max) - N.Vector3.Max(t.min, other.min);
					if (overlap.X <= 0 || overlap.Y <= 0 || overlap.Z <= 0) continue;
					now.Add((t, other));
					Message(t, touching.Contains((t, other)) ? "OnTriggerStay" : "OnTriggerEnter", other);
				}
			foreach (var (t, other) in touching.Except(now).Where(p => colliders.Contains(p.Item1) && colliders.Contains(p.Item2)))
				Message(t, "OnTriggerExit", other);
			touching = now;
		}

		static void Message(Collider trigger, string message, Collider other)
		{
			foreach (var b in trigger.gameObject.components.OfType<MonoBehaviour>().ToList()) b.Send(message, other);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component { public string text = ""; }
}

namespace UnityStandardAssets.ImageEffects
{
	public class BlurOptimized : UnityEngine.MonoBehaviour { }
}

namespace UnityStandardAssets.Characters.FirstPerson
{
	public class FirstPersonController : UnityEngine.MonoBehaviour { }
}
