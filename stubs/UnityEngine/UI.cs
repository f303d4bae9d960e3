// Stands in for the engine's UI types that the scripts and the example's menu use.
using System;

namespace UnityEngine.UI {

	public class Text : Component {
		public string text;
	}

	public class Image : Component {
		public Sprite sprite;
	}

	/// <summary>
	/// Pressed in the frame in which its name is given, while it is shown.
	/// </summary>
	public class Button : MonoBehaviour {
		public Action onClick;

		void Update () {
			if (Input.GetButtonDown (name)) {
				onClick ();
			}
		}
	}
}
