/*
 * Holds shared game state in static fields: each player's action points, the round count, the
 * out-of-moves flag and the end-turn icon flag. PlayerManager spends points and calls RoundOver
 * and ResetAP through the instance. Each new round raises the spawn probabilities and shows a
 * "ROUND n" banner for two seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{

		// Singleton Instance of GameManager

		public static GameManager instance = null;
		// Action Points variables.
		public static int P1_AP;
		public static int P2_AP;
		public static int P3_AP;
		public static int P4_AP;

		public static bool UI_EndTurnIconOn;

		/// <summary>
		/// Starting points: AP_Hacker goes to player 1 and AP_Corp to each of players 2 to 4.
		/// </summary>
		public int AP_Hacker;
		public int AP_Corp;

		// Game rounds and other managers
		public static int Rounds;
		public static int TerminalsInPlay;
		public static bool MainframeInPlay;

		// Mainframe coordinates
		public Vector2 MainframeCoords;

		// var's for TEXT and display
		public string Round = "1";
		public string Mainframe = string.Empty;

		// Door Spawn Manager
		[Range(0, 100)]
		public int Probability_SecondDoor = 75;
		[Range(0, 100)]
		public int Probability_ThirdDoor = 50;
		[Range(0, 100)]
		public int Probability_FourthDoor = 25;

		// Terminal Probability variable 
		[Range(0, 100)]
		public int Probability_Terminal = 10;
		// Mainframe Probability variable 
		[Range(0, 100)]
		public int Probability_Mainframe;

		public GameObject newRoundDisplay;
		string newRoundText;
		Text roundText;

		public static bool noMoreMoves;

		// Use this for initialization
		void Start ()
		{
				// Set first, because ResetAP reads the starting points through instance.
				instance = this;
				noMoreMoves = false;
				UI_EndTurnIconOn = false;
				MainframeInPlay = false;

				Rounds = 1;

				// Fetched before DisplayNewRound writes the banner text.
				roundText = newRoundDisplay.GetComponent<Text> ();

				ResetAP ();
				DisplayNewRound ();

				Mainframe = "non";
		}

		// Update is called once per frame
		void Update ()
		{
		if (noMoreMoves) {
			UI_EndTurnIconOn = true; 				
		} else if (!noMoreMoves) {
			// Mirrored every frame so the overlay shows the end-turn icon while the active player
			// has no points left.
			UI_EndTurnIconOn = false; 
		}
	}

		public void ResetAP ()
		{
				P1_AP = instance.AP_Hacker;
				P2_AP = instance.AP_Corp;
				P3_AP = instance.AP_Corp;
				P4_AP = instance.AP_Corp;
		}

		public void RoundOver ()
		{
				Rounds++;
				Round = Rounds.ToString ();
		
				// With the default of 10, the terminal chance rises to 20 in round 2, 30 in round
				// 4 and 40 in round 6. The mainframe chance gains 10 in each of rounds 3 to 5
				// while no mainframe is in play.
				switch (Rounds) {
				case 2:
						Probability_Terminal += 10;
						break;
				case 3:
						if (!MainframeInPlay) {
								Probability_Mainframe += 10;	 			
						}
						break;
				case 4:
						Probability_Terminal += 10;
						if (!MainframeInPlay) {
								Probability_Mainframe += 10;	 			
						}
						break;
				case 5:
						if (!MainframeInPlay) {
								Probability_Mainframe += 10;	 			
						}
						break;
				case 6:
						Probability_Terminal += 10;
						break;
				case 7:
						break;
				case 8:
						break;
				case 9:
						break;
				}
				// Once a mainframe is in play, its chance stays at 0.
				if (MainframeInPlay) {
						Probability_Mainframe = 0;
				}
				DisplayNewRound ();
				SoundManager.instance.RoundChange ();
		}

		void DisplayNewRound ()
		{
				newRoundText = "ROUND " + Round;
				roundText.text = newRoundText;
				newRoundDisplay.SetActive (true);
				StartCoroutine ("ShowRoundText");
		}

		IEnumerator ShowRoundText ()
		{
				yield return new WaitForSeconds (2);
				newRoundDisplay.SetActive (false);

		}
}
