using UnityEngine;

public class DebugMaster : MonoBehaviour {

	public static bool debug = false;

	public bool DebugOn; 
	// Use this for initialization
	void Start () {
		// Copies the inspector toggle into the static flag each frame so other scripts can read it
		// without a reference.
		if (DebugOn && !debug) {
			debug = true;
		} else if (!DebugOn && debug) {
			debug = false;
		}
	}
	
	// Update is called once per frame
	void Update () {

		if (DebugOn && !debug) {
			debug = true;
		} else if (!DebugOn && debug) {
			debug = false;
		}
	}
}
