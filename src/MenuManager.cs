/*
 * Drives the main menu buttons: start loads scene index 1, quit exits, and the credits panel takes
 * the place of the three buttons until it is closed.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour {
	public GameObject credits;
	public GameObject btnStart;
	public GameObject btnCredits;
	public GameObject btnQuit;
	public GameObject creditsBackground;
	// Use this for initialization
	void Start () {
		// Credits start hidden, so only the buttons show.
		credits.SetActive (false);

	}
	
	public void StartGame(){
		Application.LoadLevel(1);
	}

	public void Credits(){
		credits.SetActive (true);
		btnStart.SetActive (false);
		btnCredits.SetActive (false);
		btnQuit.SetActive (false);
	}

	public void Quit(){
		Application.Quit ();
	}

	public void CloseCredits(){
		credits.SetActive (false);
		btnStart.SetActive (true);
		btnCredits.SetActive (true);
		btnQuit.SetActive (true);
	}
}
