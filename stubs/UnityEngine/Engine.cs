// Stand-in for the Unity engine: the scene's objects and components, frames, coroutines and scene loads.
// Nothing is drawn or heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	// The stand-in's own: runs the frames, and loads a scene that `build` makes from its name, then runs its first frame.
	public static class Engine {
		public static Action<string> build;
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		static readonly List<(IEnumerator routine, float wake)> routines = new List<(IEnumerator, float)>();
		internal static string next;
		public static int frame;
		public static bool quit;

		public static void Load(string scene) {
			objects.Clear();
			scripts.Clear();
			routines.Clear();
			Application.loadedLevelName = scene;
			build(scene);
			Frame();
		}

		public static void Frame() {
			for (int i = 0; i < scripts.Count; i++)
				if (!scripts[i].started && scripts[i].gameObject.activeInHierarchy) {
					scripts[i].started = true;
					Call(scripts[i], "Start");
				}
			for (int i = 0; i < scripts.Count; i++)
				if (scripts[i].started && scripts[i].gameObject.activeInHierarchy)
					Call(scripts[i], "Update");
			foreach (var r in routines.ToArray())
				if (Time.time >= r.wake) {
					routines.Remove(r);
					Run(r.routine);
				}
			frame++;
			Input.clicked = false;
			if (next != null) {
				string scene = next;
				next = null;
				Load(scene);
			}
		}

		internal static void Run(IEnumerator routine) {
			Invoke(() => {
				if (routine.MoveNext())
					routines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
			});
		}

		static void Call(object target, string method) {
			var m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			if (m != null)
				Invoke(() => m.Invoke(target, null));
		}

		// An exception from a script is printed, and the frame goes on.
		public static void Invoke(Action action) {
			try {
				action();
			} catch (Exception e) {
				Debug.Log(e is TargetInvocationException ? e.InnerException : e);
			}
		}
	}

	public class Object {
		public virtual string name { get; set; }

		/// <summary>
		/// Unity copies any Object and applies the rotation; this stub casts to GameObject and
		/// ignores the rotation.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var copy = Copy((GameObject)original, null);
			copy.transform.position = position;
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent) {
			var copy = new GameObject(original.name);
			copy.SetActive(original.activeSelf);
			copy.transform.parent = parent;
			copy.transform.local = original.transform.local;
			copy.transform.euler = original.transform.euler;
			foreach (var c in original.components.Skip(1))
				copy.Attach(c.Copy());
			foreach (var child in original.transform.children.ToArray())
				Copy(child.gameObject, copy.transform);
			return copy;
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name) {
			this.name = name;
			transform = Attach(new Transform());
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

		/// <summary>
		/// Only the flag changes here; Unity also calls OnEnable or OnDisable on the object's
		/// scripts.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		public T AddComponent<T>() where T : Component, new() => Attach(new T());

		internal T Attach<T>(T component) where T : Component {
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour script) {
				script.started = false;
				Engine.scripts.Add(script);
			}
			return component;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal virtual Component Copy() => (Component)MemberwiseClone();
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public void StartCoroutine(IEnumerator routine) => Engine.Run(routine);

		public static void print(object message) => Debug.Log(message);
	}

	public class Transform : Component {
		internal Vector3 local, euler;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Transform parent {
			get => parentTransform;
			set {
				parentTransform?.children.Remove(this);
				parentTransform = value;
				parentTransform?.children.Add(this);
			}
		}

		public Vector3 position {
			// World position here is the parent's position plus the local offset; Unity also
			// applies the parents' rotation and scale.
			get => parentTransform == null ? local : parentTransform.position + local;
			set => local = parentTransform == null ? value : value - parentTransform.position;
		}

		/// <summary>
		/// Matches direct children by exact name only; Unity's Find also takes paths such as a/b.
		/// </summary>
		public Transform Find(string name) => children.FirstOrDefault(c => c.name == name);

		public Transform FindChild(string name) => Find(name);

		public void Rotate(Vector3 eulerAngles) => euler = euler + eulerAngles;

		// Along its own axes, turned by its rotation about y.
		public void Translate(float x, float y, float z) {
			double a = euler.y * Math.PI / 180;
			position = position + new Vector3((float)(x * Math.Cos(a) + z * Math.Sin(a)), y, (float)(z * Math.Cos(a) - x * Math.Sin(a)));
		}
	}

	public class WaitForSeconds {
		public readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public static class Time {
		/// <summary>
		/// Unity gives real elapsed seconds; here it is the frame count over 60, as if each frame
		/// took exactly 1/60 s.
		/// </summary>
		public static float time => Engine.frame / 60f;
	}

	public static class Application {
		public static string loadedLevelName;
		public static void LoadLevel(string name) => Engine.next = name;
		public static void Quit() => Engine.quit = true;
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}
}
