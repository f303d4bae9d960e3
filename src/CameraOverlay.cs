using UnityEngine;

public class CameraOverlay : MonoBehaviour {

	public GameObject UI_EndTurnIcon;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Mirrors GameManager's flag every frame, so the icon shows exactly while the active
		// player has no moves left.
		if (GameManager.UI_EndTurnIconOn) {
			UI_EndTurnIcon.SetActive(true);		
		}else if(!GameManager.UI_EndTurnIconOn){
			UI_EndTurnIcon.SetActive(false);				
		}
	
	}
}
