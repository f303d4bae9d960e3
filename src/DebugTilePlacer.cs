using UnityEngine;

public class DebugTilePlacer : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		//Allow player to click to check any spot on board
		if (DebugMaster.debug && Input.GetMouseButtonDown(0)){
			Vector3 mousePos= Input.mousePosition;
			mousePos.z = 0;
			// Rounds to whole units because tiles sit on an integer grid, then casts along +z to
			// find what lies under the click.
			mousePos = Camera.main.ScreenToWorldPoint(mousePos);
			mousePos.x = Mathf.RoundToInt(mousePos.x);
			mousePos.y = Mathf.RoundToInt(mousePos.y);

			RaycastHit hit;
			if (Physics.Raycast(mousePos, Vector3.forward * 50,out hit)){
				Debug.Log(hit.collider.name);

			}
			
		}		
	}
}
