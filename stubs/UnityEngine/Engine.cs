// Stands in for the engine: the scene list, the frame loop, input, physics, and the small
// static helpers that the scripts call. What is seen and heard is printed.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine {

	/// <summary>
	/// Holds the loaded scene and runs its frames: every new behaviour's Start, then Update,
	/// coroutines and LateUpdate; then game time moves on and what changed on screen is printed.
	/// </summary>
	public static class Engine {
		/// <summary>
		/// The scenes' builders in build order.
		/// </summary>
		public static List<Action> scenes = new List<Action> ();
		public static List<GameObject> objects = new List<GameObject> ();
		public static bool quit;
		internal static int levelToLoad = -1;

		static float time;
		static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour> ();
		static List<Routine> routines = new List<Routine> ();
		static Dictionary<GameObject, string> shown = new Dictionary<GameObject, string> ();
		static string cameraShown;

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float resume;
		}

		public static void Load (int index) {
			Console.WriteLine ("scene " + index);
			objects.Clear ();
			started.Clear ();
			routines.Clear ();
			shown.Clear ();
			cameraShown = null;
			scenes [index] ();
		}

		public static void Frame (float deltaTime) {
			Send ("Start");
			Send ("Update");
			foreach (Routine routine in routines.ToArray ()) {
				if (time >= routine.resume && routine.owner.gameObject.activeInHierarchy) {
					Step (routine);
				}
			}
			Send ("LateUpdate");
			time += deltaTime;
			Input.Clear ();
			Show ();
			if (levelToLoad >= 0) {
				int index = levelToLoad;
				levelToLoad = -1;
				Load (index);
			}
		}

		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator steps) {
			Routine routine = new Routine { owner = owner, steps = steps };
			routines.Add (routine);
			Step (routine);
		}

		static void Step (Routine routine) {
			if (!routine.steps.MoveNext ()) {
				routines.Remove (routine);
				return;
			}
			WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
			routine.resume = time + (wait == null ? 0 : wait.seconds);
		}

		/// <summary>
		/// Start goes to each behaviour of an active object once, before its first Update; the
		/// others only to started ones. An object made inactive on the way is passed over.
		/// </summary>
		static void Send (string message) {
			foreach (GameObject g in objects.ToArray ()) {
				foreach (Component c in g.components.ToArray ()) {
					MonoBehaviour behaviour = c as MonoBehaviour;
					if (behaviour != null && g.activeInHierarchy && (message == "Start" ? started.Add (behaviour) : started.Contains (behaviour))) {
						behaviour.SendMessage (message);
					}
				}
			}
		}

		/// <summary>
		/// "+ name position sprite-or-text" for each shown object that appeared or changed, "- name"
		/// for each that went, and the camera when it moved or zoomed.
		/// </summary>
		static void Show () {
			Dictionary<GameObject, string> now = new Dictionary<GameObject, string> ();
			foreach (GameObject g in objects) {
				SpriteRenderer renderer = g.GetComponent<SpriteRenderer> ();
				Image image = g.GetComponent<Image> ();
				Text text = g.GetComponent<Text> ();
				if (g.activeInHierarchy && (renderer != null || image != null || text != null)) {
					Sprite sprite = renderer != null ? renderer.sprite : image != null ? image.sprite : null;
					now [g] = g.name + " " + g.transform.position + " " + (text != null ? text.text : sprite != null ? sprite.name : "none");
				}
			}
			foreach (GameObject g in shown.Keys) {
				if (!now.ContainsKey (g)) {
					Console.WriteLine ("- " + g.name);
				}
			}
			foreach (KeyValuePair<GameObject, string> item in now) {
				string before;
				if (!shown.TryGetValue (item.Key, out before) || before != item.Value) {
					Console.WriteLine ("+ " + item.Value);
				}
			}
			shown = now;
			Camera camera = Camera.main;
			string view = camera == null ? null : "camera " + camera.transform.position + " size " + camera.orthographicSize;
			if (view != null && view != cameraShown) {
				Console.WriteLine (view);
			}
			cameraShown = view;
		}
	}

	/// <summary>
	/// A key, button or click given counts in the one frame in which it is given; names are
	/// matched whatever their case.
	/// </summary>
	public static class Input {
		static HashSet<string> given = new HashSet<string> (StringComparer.OrdinalIgnoreCase);
		static bool clicked;

		public static Vector3 mousePosition { get; private set; }

		public static bool GetKeyDown (string name) {
			return given.Contains (name);
		}

		public static bool GetButtonDown (string buttonName) {
			return given.Contains (buttonName);
		}

		public static bool GetMouseButtonDown (int button) {
			return button == 0 && clicked;
		}

		public static void Give (string name) {
			given.Add (name);
		}

		public static void Click (float x, float y) {
			clicked = true;
			mousePosition = new Vector3 (x, y, 0);
		}

		internal static void Clear () {
			given.Clear ();
			clicked = false;
		}
	}

	public static class Physics {
		/// <summary>
		/// The nearest active collider that the ray enters, however far.
		/// </summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit ();
			float nearest = float.MaxValue;
			foreach (GameObject g in Engine.objects) {
				Collider collider = g.GetComponent<Collider> ();
				float distance = collider != null && g.activeInHierarchy ? Enter (origin, direction, g.transform.position) : -1;
				if (distance >= 0 && distance < nearest) {
					nearest = distance;
					hitInfo.collider = collider;
				}
			}
			return hitInfo.collider != null;
		}

		/// <summary>
		/// Where the ray enters the 1 by 1 box around center, in lengths of direction; -1 if it
		/// misses.
		/// </summary>
		static float Enter (Vector3 origin, Vector3 direction, Vector3 center) {
			float[] o = { origin.x, origin.y, origin.z };
			float[] d = { direction.x, direction.y, direction.z };
			float[] c = { center.x, center.y, center.z };
			float near = 0;
			float far = float.MaxValue;
			for (int i = 0; i < 3; i++) {
				if (d [i] == 0) {
					if (Math.Abs (o [i] - c [i]) > 0.5f) {
						return -1;
					}
				} else {
					float a = (c [i] - 0.5f - o [i]) / d [i];
					float b = (c [i] + 0.5f - o [i]) / d [i];
					near = Math.Max (near, Math.Min (a, b));
					far = Math.Min (far, Math.Max (a, b));
				}
			}
			return near <= far ? near : -1;
		}
	}

	public static class Application {
		/// <summary>
		/// The scene at the build index replaces this one at the end of the frame.
		/// </summary>
		public static void LoadLevel (int index) {
			Engine.levelToLoad = index;
		}

		public static void Quit () {
			Engine.quit = true;
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine ("log " + message);
		}
	}

	public static class Random {
		static System.Random generator = new System.Random ();

		/// <summary>
		/// From min up to but not including max.
		/// </summary>
		public static int Range (int min, int max) {
			return generator.Next (min, max);
		}
	}

	public static class Mathf {
		public static int RoundToInt (float f) {
			return (int)Math.Round (f);
		}
	}

	public class WaitForSeconds {
		public float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public class HeaderAttribute : Attribute {
		public HeaderAttribute (string header) {
		}
	}

	public class RangeAttribute : Attribute {
		public RangeAttribute (float min, float max) {
		}
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		public Type type;

		public RequireComponent (Type type) {
			this.type = type;
		}
	}
}
