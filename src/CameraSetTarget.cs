/*
 * Moves an orthographic camera in LateUpdate to frame the active player's piece, or, once
 * GameManager reports no more moves, jumps once to a fixed full-board position and size.
 * LateUpdate runs after the frame's Update calls, so the camera sees the piece's position after
 * any move made this frame.
 */
using UnityEngine;

public class CameraSetTarget : MonoBehaviour {

	
	public Transform p1;
	public Transform p2;
	public Transform p3;
	public Transform p4;
	Transform currentPlayer;
	public float zoomSizePlayer;
	public float zoomSizeFullBoard;
	public Vector3 cameraZoomOut;
	/// <summary>
	/// Makes ZoomOut run only once per out-of-moves spell; it is cleared again as soon as moves
	/// return.
	/// </summary>
	bool hasZoomedOut;

	public bool playerTurn;
	
	// Use this for initialization
	void Start () { 
		playerTurn = true;
		hasZoomedOut = false;

	}
	
	// Update is called once per frame
	void LateUpdate () {

		if (GameManager.noMoreMoves) {
			if (!hasZoomedOut) {
				ZoomOut(); 
				hasZoomedOut = true;				
			}

		} else if (!GameManager.noMoreMoves) {
			hasZoomedOut = false;
			if (playerTurn) { 
				// An activePlayer outside 1 to 4 leaves currentPlayer as it was.
				if (PlayerManager.activePlayer == 1) {
					currentPlayer = p1;
				} else if (PlayerManager.activePlayer == 2) {
					currentPlayer = p2;
				} else if (PlayerManager.activePlayer == 3) {
					currentPlayer = p3;
				} else if (PlayerManager.activePlayer == 4) {
					currentPlayer = p4;
				}
				FollowPlayer ();
			} 
		}
	}

	void FollowPlayer(){
		// Offsetting one unit toward -z keeps the camera in front of the piece.
		transform.position = currentPlayer.transform.position - new Vector3 (0, 0, 1);
		GetComponent<Camera>().orthographicSize = zoomSizePlayer;
	}
	

	void ZoomOut(){
		transform.position = cameraZoomOut;
		GetComponent<Camera>().orthographicSize = zoomSizeFullBoard;

	}

}
