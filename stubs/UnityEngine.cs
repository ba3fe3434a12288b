// Stand-in for the Unity engine: what src/ calls, and a plain fixed-step scene loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public static void Destroy (GameObject obj) { obj.destroyed = true; }
		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
			var copy = new GameObject { tag = original.tag };
			copy.transform.position = position;
			// Components are shallow copies here, so other references a copied component holds
			// still point where the template's did. Unity remaps references inside the cloned
			// object to the clone.
			foreach (var c in original.components.Skip(1)) copy.Add((Component)c.MemberwiseClone());
			Scene.objects.Add(copy);
			return copy;
		}
		internal static bool Call (object target, string methodName, object value = null) {
			var method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
			return method != null;
		}
	}

	public class GameObject : Object {
		public string tag;
		public Transform transform;
		internal List<Component> components = new();
		internal bool started, destroyed;
		public GameObject () { transform = AddComponent<Transform>(); }
		public T AddComponent<T> () where T : Component, new() => Add(new T());
		internal T Add<T> (T component) where T : Component {
			component.gameObject = this;
			components.Add(component);
			return component;
		}
		public T GetComponent<T> () => components.OfType<T>().FirstOrDefault();
		public static GameObject FindGameObjectWithTag (string tag) => Scene.objects.FirstOrDefault(o => o.tag == tag);
		public void SendMessage (string methodName, object value, SendMessageOptions options) {
			// A missing receiver throws here, whereas Unity only logs an error.
			if (!Send(methodName, value)) throw new MissingMethodException(methodName);
		}
		internal bool Send (string methodName, object value = null) => components.ToList().Count(c => Call(c, methodName, value)) > 0;
	}

	public enum SendMessageOptions { RequireReceiver }

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component {
		public void Invoke (string methodName, float time) { Scene.invokes.Add((Scene.time + time, () => Call(this, methodName))); }
	}

	public class Transform : Component {
		public Vector3 position;
		/// <summary>
		/// Always (1, 0) here, whatever the rotation; Unity turns this direction with the
		/// transform.
		/// </summary>
		public Vector3 right => new Vector3(1, 0);
		public void Translate (float x, float y, float z) { position += new Vector3(x, y); }
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public void AddForce (Vector2 force) { velocity = (Vector3)velocity + (Vector3)force * Time.deltaTime; }
	}

	public class Collider2D : Component {
		public Vector2 size;
	}

	public class Collision2D {
		public GameObject gameObject;
	}

	public class Physics2D {
		public static HashSet<(Collider2D, Collider2D)> ignored = new();
		public static void IgnoreCollision (Collider2D collider1, Collider2D collider2) { ignored.UnionWith(new[] { (collider1, collider2), (collider2, collider1) }); }
	}

	public struct Vector2 {
		public float x, y;
		public static Vector2 zero, up = new Vector2(0, 1), down = new Vector2(0, -1);
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 operator * (Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static implicit operator Vector3 (Vector2 v) => new Vector3(v.x, v.y);
		public static implicit operator Vector2 (Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3 {
		public float x, y;
		public Vector3 (float x, float y) { this.x = x; this.y = y; }
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3(a.x * d, a.y * d);
		public static Vector3 operator / (Vector3 a, float d) => a * (1 / d);
		public override string ToString () => $"({x:0.00}, {y:0.00})";
	}

	public struct Quaternion {
		public static Quaternion identity;
	}

	public static class Input {
		public static Dictionary<string, float> axes = new();
		public static HashSet<string> down = new();
		public static float GetAxis (string axisName) => axes.GetValueOrDefault(axisName);
		public static bool GetKeyDown (string name) => down.Contains(name);
	}

	public static class Time {
		public const float deltaTime = 0.02f;
	}

	public static class Random {
		public static System.Random random = new();
		public static float Range (float min, float max) => min + (float)random.NextDouble() * (max - min);
		public static int Range (int min, int max) => random.Next(min, max);
	}

	public class GUISkin {}

	public struct Rect {
		public Rect (float x, float y, float width, float height) {}
	}

	public static class Screen {
		public const int width = 800, height = 600;
	}

	public static class GUI {
		public static GUISkin skin;
		public static List<string> texts = new();
		public static void Label (Rect position, string text) { texts.Add(text); }
		/// <summary>
		/// Returns true when the key-down set holds the label, in place of Unity's mouse click.
		/// </summary>
		public static bool Button (Rect position, string text) { texts.Add(text); return Input.GetKeyDown(text); }
	}

	public static class Scene {
		public static List<GameObject> objects = new();
		public static List<(float due, Action call)> invokes = new();
		public static float time;
		static HashSet<(Collider2D, Collider2D)> touching = new();
		static bool Overlap (Collider2D a, Collider2D b) {
			Vector3 d = a.transform.position + b.transform.position * -1;
			return Math.Abs(d.x) * 2 < a.size.x + b.size.x && Math.Abs(d.y) * 2 < a.size.y + b.size.y;
		}
		public static void Step () {
			var all = objects.ToList();
			foreach (var o in all.Where(o => !o.started)) {
				o.started = true;
				o.Send("Start");
			}
			foreach (var o in all) o.Send("FixedUpdate");
			foreach (var body in all.SelectMany(o => o.components.OfType<Rigidbody2D>()))
				body.transform.position += (Vector3)body.velocity * Time.deltaTime;
			var colliders = objects.SelectMany(o => o.components.OfType<Collider2D>()).ToList();
			var before = touching;
			touching = new();
			// Any overlapping pair gets the message here, even with no Rigidbody2D on either
			// object; Unity needs a Rigidbody2D on at least one.
			foreach (var a in colliders) foreach (var b in colliders)
				if (a != b && !Physics2D.ignored.Contains((a, b)) && Overlap(a, b) && touching.Add((a, b)) && !before.Contains((a, b)))
					a.gameObject.Send("OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
			foreach (var i in invokes.Where(i => i.due <= time).ToList()) {
				invokes.Remove(i);
				i.call();
			}
			foreach (var o in all) o.Send("Update");
			GUI.texts.Clear();
			foreach (var o in all) o.Send("OnGUI");
			objects.RemoveAll(o => o.destroyed);
			time += Time.deltaTime;
		}
	}
}
