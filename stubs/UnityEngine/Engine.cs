// Stand-in for the game engine, not the engine itself: objects, components, transforms, cloning,
// messages, coroutines and box-collider triggers, run by a frame step (Engine.Tick) that the start
// program calls. Rotations are kept as they are given and turn nothing; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

public struct Vector3 {
	public float x, y, z;
	public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 forward => new Vector3 (0, 0, 1);
	public static Vector3 right => new Vector3 (1, 0, 0);
	public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator * (Vector3 a, float f) => new Vector3 (a.x * f, a.y * f, a.z * f);
}

public struct Quaternion { public float x, y, z, w; }

public class WaitForSeconds {
	public float seconds;
	public WaitForSeconds (float seconds) { this.seconds = seconds; }
}

public class Object {
	public virtual string name { get; set; }
	internal Object Copy () => (Object) MemberwiseClone ();
	/// <summary>
	/// The clone keeps the original's name in this stub, whereas Unity's Instantiate appends
	/// "(Clone)"; the tests count clones by the prefab's plain name.
	/// </summary>
	public static GameObject Instantiate (GameObject original) => Engine.Clone (original);
	public static void Destroy (GameObject obj) => Engine.Destroy (obj);
}

public class GameObject : Object {
	public string tag = "Untagged";
	public Transform transform;
	public List<Component> components = new List<Component> ();
	internal bool destroyed;
	public GameObject (string name) { this.name = name; transform = AddComponent<Transform> (); }
	public T AddComponent<T> () where T : Component, new () {
		var component = new T { gameObject = this };
		components.Add (component);
		return component;
	}
	public T GetComponent<T> () where T : Component => components.OfType<T> ().FirstOrDefault ();
	/// <summary>
	/// The options are ignored here: Unity logs an error when RequireReceiver finds no receiver,
	/// while this stub stays silent.
	/// </summary>
	public void SendMessage (string method, SendMessageOptions options) => Send (method);
	// Calls the named method on every script of the object.
	internal void Send (string method, params object[] args) {
		foreach (var script in components.OfType<MonoBehaviour> ().ToList ()) { script.Call (method, args); }
	}
	public static GameObject Find (string name) => Engine.objects.FirstOrDefault (o => o.name == name && !o.destroyed);
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public string tag => gameObject.tag;
	public override string name { get => gameObject.name; set => gameObject.name = value; }
	public T GetComponent<T> () where T : Component => gameObject.GetComponent<T> ();
	public void SendMessage (string method, SendMessageOptions options) => gameObject.SendMessage (method, options);
}

public class Transform : Component {
	Transform parent_transform;
	public List<Transform> children = new List<Transform> ();
	public Vector3 localPosition;
	public Vector3 eulerAngles;
	public Quaternion localRotation;
	// Setting the parent keeps the world position.
	public Transform parent {
		get => parent_transform;
		set {
			var world = position;
			parent_transform?.children.Remove (this);
			parent_transform = value;
			value?.children.Add (this);
			position = world;
		}
	}
	public Transform root => parent_transform == null ? this : parent_transform.root;
	public Vector3 position {
		// The world position here is the parent's position plus localPosition, ignoring the
		// parent's rotation and scale, which Unity applies.
		get => parent_transform == null ? localPosition : parent_transform.position + localPosition;
		set => localPosition = parent_transform == null ? value : value - parent_transform.position;
	}
	public void Translate (Vector3 move) => position += move;
	public void Translate (float x, float y, float z) => Translate (new Vector3 (x, y, z));
	/// <summary>
	/// Angles are summed without wrapping, unlike Unity, whose eulerAngles read back within 0 to
	/// 360; a wheel test relies on values above 1000.
	/// </summary>
	public void Rotate (Vector3 angles) => eulerAngles += angles;
}

public class Collider : Component { }

public class BoxCollider : Collider {
	public Vector3 size = new Vector3 (1, 1, 1);
}

public class MonoBehaviour : Component {
	internal bool started;
	public void StartCoroutine (IEnumerator routine) => Engine.Run (this, routine);
	// Calls a script's method by name, if it has one taking these arguments; a method that
	// returns IEnumerator runs as a coroutine.
	internal void Call (string method, params object[] args) {
		var info = GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (info != null && info.GetParameters ().Length == args.Length && info.Invoke (this, args) is IEnumerator routine) {
			StartCoroutine (routine);
		}
	}
}

public static class Engine {
	class Routine { public MonoBehaviour owner; public IEnumerator steps; public float resume; }
	
	public static List<GameObject> objects = new List<GameObject> ();
	public static float time;
	static List<Routine> routines = new List<Routine> ();
	static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)> ();
	
	public static void Clear () {
		objects.Clear ();
		routines.Clear ();
		touching.Clear ();
		time = 0;
		Input.mouseHeld = false;
		Input.mouseX = 0;
		Input.acceleration = new Vector3 ();
	}
	
	static List<GameObject> Hierarchy (GameObject root) =>
		new[] { root }.Concat (root.transform.children.SelectMany (child => Hierarchy (child.gameObject))).ToList ();
	
	// Puts an object and its children into the scene and wakes their scripts.
	public static void Load (GameObject root) {
		var added = Hierarchy (root);
		objects.AddRange (added);
		foreach (var script in added.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ()) {
			script.started = false;
			script.Call ("Awake");
		}
	}
	
	// Copies the whole hierarchy; references to objects and components inside it point at the copies.
	public static GameObject Clone (GameObject original) {
		var copies = new Dictionary<object, object> ();
		foreach (var o in Hierarchy (original)) {
			copies[o] = o.Copy ();
			foreach (var component in o.components) { copies[component] = component.Copy (); }
		}
		foreach (var copy in copies.Values) {
			for (var type = copy.GetType (); type != typeof (object); type = type.BaseType) {
				foreach (var field in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					var value = field.GetValue (copy);
					if (value is IList list && field.FieldType.IsGenericType) {
						var fresh = (IList) Activator.CreateInstance (field.FieldType);
						foreach (var item in list) { fresh.Add (copies.GetValueOrDefault (item, item)); }
						field.SetValue (copy, fresh);
					}
					else if (value != null && copies.TryGetValue (value, out var mapped)) {
						field.SetValue (copy, mapped);
					}
				}
			}
		}
		var clone = (GameObject) copies[original];
		clone.transform.parent = null;
		Load (clone);
		return clone;
	}
	
	// Marks an object and its children; they leave the scene at the end of the frame.
	public static void Destroy (GameObject obj) {
		foreach (var o in Hierarchy (obj)) { o.destroyed = true; }
	}
	
	public static void Run (MonoBehaviour owner, IEnumerator steps) {
		var routine = new Routine { owner = owner, steps = steps };
		routines.Add (routine);
		Step (routine);
	}
	
	static void Step (Routine routine) {
		if (routine.owner.gameObject.destroyed || !routine.steps.MoveNext ()) {
			routines.Remove (routine);
			return;
		}
		routine.resume = time + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : 0);
	}
	
	// One frame: Start before a script's first Update, then Update, coroutines that are due, and
	// OnTriggerEnter on both sides of each box-collider pair of different roots that begins to overlap.
	public static void Tick (float delta) {
		Time.deltaTime = delta;
		time += delta;
		Input.NextFrame ();
		var due = routines.Where (routine => time >= routine.resume).ToList ();
		var scripts = objects.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
		foreach (var script in scripts.Where (script => !script.started)) {
			script.started = true;
			script.Call ("Start");
		}
		foreach (var script in scripts.Where (script => !script.gameObject.destroyed)) { script.Call ("Update"); }
		due.ForEach (Step);
		
		var boxes = objects.Where (o => !o.destroyed).SelectMany (o => o.components.OfType<BoxCollider> ()).ToList ();
		var overlapping = new HashSet<(BoxCollider, BoxCollider)> ();
		for (var i = 0; i < boxes.Count; i++) {
			for (var j = i + 1; j < boxes.Count; j++) {
				// Any two boxes of different roots raise OnTriggerEnter here, with no Rigidbody or
				// isTrigger needed, unlike Unity, which requires a trigger collider and a
				// Rigidbody on one side; boxes are also compared unrotated.
				if (boxes[i].transform.root != boxes[j].transform.root && Overlap (boxes[i], boxes[j])) { overlapping.Add ((boxes[i], boxes[j])); }
			}
		}
		foreach (var (a, b) in overlapping.Where (pair => !touching.Contains (pair)).ToList ()) {
			a.gameObject.Send ("OnTriggerEnter", b);
			b.gameObject.Send ("OnTriggerEnter", a);
		}
		touching = overlapping;
		
		foreach (var o in objects.Where (o => o.destroyed)) { o.transform.parent?.children.Remove (o.transform); }
		objects.RemoveAll (o => o.destroyed);
	}
	
	static bool Overlap (BoxCollider a, BoxCollider b) {
		Vector3 p = a.transform.position, q = b.transform.position;
		return Math.Abs (p.x - q.x) * 2 < a.size.x + b.size.x && Math.Abs (p.y - q.y) * 2 < a.size.y + b.size.y && Math.Abs (p.z - q.z) * 2 < a.size.z + b.size.z;
	}
}
}
