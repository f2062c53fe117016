// Stand-in for the Unity engine: values, input, physics, camera and the components that the scripts use.
// Nothing is drawn or heard: a component that would play only records whether it plays.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		/// <summary>
		/// Any index other than 0 or 1 gives z here; Unity throws for an index outside 0 to 2.
		/// </summary>
		public float this[int i] => i == 0 ? x : i == 1 ? y : z;

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 left => new Vector3(-1, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 back => new Vector3(0, 0, -1);
		public static Vector3 down => new Vector3(0, -1, 0);

		public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
	}

	public struct Quaternion {
		public static Quaternion identity => new Quaternion();
	}

	public static class Random {
		static readonly System.Random draw = new System.Random();
		public static int Range(int min, int max) => draw.Next(min, max);
	}

	public static class Mathf {
		public static float Min(float a, float b) => a < b ? a : b;
		public static float Max(float a, float b) => a > b ? a : b;
		public static float Abs(float f) => f < 0 ? -f : f;
	}

	public static class Screen {
		public static int width = 800;
		public static int height = 600;
	}

	public static class Input {
		public static Vector3 mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		public static bool clicked;
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetMouseButtonDown(int button) => button == 0 && clicked;
		/// <summary>
		/// An axis with no value gives 0 in this stub, unlike Unity, which throws for an axis not
		/// defined in its input settings.
		/// </summary>
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit {
		public Transform transform;
	}

	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray.origin, ray.direction, out hitInfo);

		// The nearest axis-aligned box of an active object that the ray meets, one it starts inside included.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (var o in Engine.objects.Where(o => o.activeInHierarchy))
				foreach (var box in o.GetComponents<BoxCollider>()) {
					Vector3 centre = o.transform.position + box.center;
					float enter = 0, exit = float.MaxValue;
					for (int i = 0; i < 3; i++) {
						float low = centre[i] - box.size[i] / 2, high = centre[i] + box.size[i] / 2;
						if (direction[i] == 0) {
							if (origin[i] < low || origin[i] > high)
								exit = -1;
						} else {
							float a = (low - origin[i]) / direction[i], b = (high - origin[i]) / direction[i];
							enter = Mathf.Max(enter, Mathf.Min(a, b));
							exit = Mathf.Min(exit, Mathf.Max(a, b));
						}
					}
					if (enter <= exit && enter < nearest) {
						nearest = enter;
						hitInfo.transform = o.transform;
					}
				}
			return hitInfo.transform != null;
		}
	}

	public class BoxCollider : Component {
		public Vector3 center, size = new Vector3(1, 1, 1);
	}

	// Looks straight down; a screen pixel is 1/40 of a unit from the screen's centre.
	public class Camera : Component {
		/// <summary>
		/// The first active camera is taken; Unity's main is the first enabled camera tagged
		/// MainCamera.
		/// </summary>
		public static Camera main => Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

		public Ray ScreenPointToRay(Vector3 position) =>
			new Ray(transform.position + new Vector3((position.x - Screen.width / 2) / 40f, 0, (position.y - Screen.height / 2) / 40f), Vector3.down);
	}

	public class Texture : Object {
	}

	public class Material : Object {
		public Texture mainTexture;
	}

	public class Renderer : Component {
		public Material material = new Material();

		internal override Component Copy() {
			var copy = (Renderer)base.Copy();
			copy.material = new Material { mainTexture = material.mainTexture };
			return copy;
		}
	}

	public class Playing : Component {
		public bool isPlaying;
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class AudioSource : Playing {
	}

	public class ParticleSystem : Playing {
	}

	public class Animation : Playing {
	}
}

namespace UnityEngine.UI {

	public class Text : Component {
		public string text = "";
	}

	public class Button : Component {
		public bool interactable = true;
	}
}
