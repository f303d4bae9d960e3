// Stands in for the engine: scene objects, their components, and what they show and play.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>
		/// Copies the original's object with its components and their field values into the scene;
		/// each List field gets a list of its own. A component given returns its copy.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = new GameObject (source.name + "(Clone)");
			copy.SetActive (source.activeSelf);
			for (int i = 1; i < source.components.Count; i++) {
				copy.components.Add (source.components [i].CopyTo (copy));
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return original is GameObject ? copy : copy.components [source.components.IndexOf ((Component)original)];
		}

		public static T FindObjectOfType<T> () where T : Component {
			foreach (GameObject g in Engine.objects) {
				T found = g.GetComponent<T> ();
				if (found != null && g.activeInHierarchy) {
					return found;
				}
			}
			return null;
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component> ();
		bool active = true;

		public GameObject (string name) {
			this.name = name;
			AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public Transform transform { get { return (Transform)components [0]; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value) {
			active = value;
		}

		public T GetComponent<T> () where T : Component {
			return (T)components.Find (c => c is T);
		}

		public T AddComponent<T> () where T : Component {
			return (T)AddComponent (typeof(T));
		}

		/// <summary>
		/// Adds first what the type's RequireComponent names, if the object lacks it.
		/// </summary>
		public Component AddComponent (Type type) {
			foreach (RequireComponent required in type.GetCustomAttributes (typeof(RequireComponent), true)) {
				if (!components.Exists (required.type.IsInstanceOfType)) {
					AddComponent (required.type);
				}
			}
			Component component = (Component)Activator.CreateInstance (type);
			component.gameObject = this;
			components.Add (component);
			return component;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}

		internal Component CopyTo (GameObject owner) {
			Component copy = (Component)MemberwiseClone ();
			copy.gameObject = owner;
			for (Type type = GetType (); type != typeof(Component); type = type.BaseType) {
				foreach (FieldInfo field in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition () == typeof(List<>) && field.GetValue (this) != null) {
						field.SetValue (copy, Activator.CreateInstance (field.FieldType, field.GetValue (this)));
					}
				}
			}
			return copy;
		}
	}

	/// <summary>
	/// Keeps the world position; localPosition is read and set through the parent.
	/// </summary>
	public class Transform : Component {
		public Vector3 position { get; set; }
		public Quaternion rotation { get; set; } = Quaternion.identity;
		public Transform parent { get; set; }

		public Vector3 localPosition {
			get { return parent == null ? position : Quaternion.Inverse (parent.rotation) * (position - parent.position); }
			set { position = parent == null ? value : parent.position + parent.rotation * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void Rotate (Vector3 axis, float angle) {
			rotation = rotation * Quaternion.AngleAxis (angle, axis);
		}
	}

	public class MonoBehaviour : Component {
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }

		/// <summary>
		/// Runs the named method up to its first yield; the frame loop resumes it.
		/// </summary>
		public void StartCoroutine (string methodName) {
			Engine.StartCoroutine (this, (IEnumerator)Method (methodName).Invoke (this, null));
		}

		internal void SendMessage (string methodName) {
			MethodInfo method = Method (methodName);
			if (method != null) {
				method.Invoke (this, null);
			}
		}

		MethodInfo Method (string methodName) {
			return GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}
	}

	public class Sprite : Object {
	}

	public class AudioClip : Object {
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public class AudioSource : Component {
		public void PlayOneShot (AudioClip clip) {
			Console.WriteLine ("sound " + clip.name);
		}
	}

	/// <summary>
	/// A 1 by 1 box around its object.
	/// </summary>
	public class Collider : Component {
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public class Camera : Component {
		public float orthographicSize = 5;
		public int pixelWidth = 800;
		public int pixelHeight = 600;

		public static Camera main { get { return FindObjectOfType<Camera> (); } }

		/// <summary>
		/// Orthographic: the screen's height spans twice orthographicSize; z is the distance in
		/// front of the camera.
		/// </summary>
		public Vector3 ScreenToWorldPoint (Vector3 screen) {
			float unit = 2 * orthographicSize / pixelHeight;
			return transform.position + new Vector3 ((screen.x - pixelWidth / 2f) * unit, (screen.y - pixelHeight / 2f) * unit, screen.z);
		}
	}
}
