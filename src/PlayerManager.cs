/*
 * Runs a four-player hot-seat turn loop on the tile board, with player 1 as the hacker and players
 * 2 to 4 on the corporate side. Each frame it reads keys, spends one action point per step and
 * redraws the active player's point pips. A step along an open path first asks TileManager to
 * generate the tile. Confirm ends the turn and records where the player stands. The game ends when
 * the hacker reaches the mainframe coordinates or shares a tile with another player, and a later
 * confirm reloads scene 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerManager : MonoBehaviour
{

		// Starting tile of player 
		public Tile StartingTile;

		// Check who's turn it is
		public string CurrentPlayer;
		/// <summary>
		/// String copy of the active player's remaining points, refreshed each time ReduceAP spends
		/// one.
		/// </summary>
		public string CurrentPlayer_AP;

		[Header ("Assignments")]
		//gameObjects containing the actual sprite of the player  
		public GameObject player1;
		public GameObject player2;
		public GameObject player3;
		public GameObject player4;
		/// <summary>
		/// Pieces are indexed by activePlayer - 1, so player 3's piece is players[2].
		/// </summary>
		GameObject[] players;

		//ap indicators on the board 
		public GameObject p1Pips;
		public GameObject p2Pips;
		public GameObject p3Pips;
		public GameObject p4Pips;

	 
		[Header ("Sprites")]
		//ap indicators on the board 
		public Sprite p1Pips0;
		public Sprite p1Pips1;
		public Sprite p1Pips2;
		public Sprite p1Pips3;
		public Sprite p1Pips4;
		public Sprite p1Pips5;
		public Sprite p2Pips0;
		public Sprite p2Pips1;
		public Sprite p2Pips2;
		public Sprite p2Pips3;
		public Sprite p3Pips0;
		public Sprite p3Pips1;
		public Sprite p3Pips2;
		public Sprite p3Pips3;
		public Sprite p4Pips0;
		public Sprite p4Pips1;
		public Sprite p4Pips2;
		public Sprite p4Pips3;

		//ui representation of the current player 
		public Sprite p1Portrait;
		public Sprite p2Portrait;
		public Sprite p3Portrait;
		public Sprite p4Portrait;

		//holder variables to overwrite the current player info and sprite 
		public GameObject UIPortrait;
		public GameObject winnerDisplay;
		public Sprite hackerWins;
		public Sprite pmcsWin;
		// Other variables 
		public static int activePlayer;
		bool playerCanMove;
		/// <summary>
		/// Set around a step in AttemptMove; input for a new step is only taken while it is false.
		/// </summary>
		bool isMoving;
		public bool HotSeat = true;


		/// <summary>
		/// Tile under the active player's piece, found by GetCurrentTile's raycast; every move
		/// check reads it.
		/// </summary>
		Tile currentTile;

		/// <summary>
		/// Where each player stood when they last ended a turn. Each is null until that player has
		/// ended one, so it never matches a found tile.
		/// </summary>
		Tile p1CurrentTile;
		Tile p2CurrentTile;
		Tile p3CurrentTile;
		Tile p4CurrentTile;
		bool gameIsOver;
		// input bool and axis'

		bool inp_Up;
		bool inp_Down;
		bool inp_Left;
		bool inp_Right;
		bool inp_Confirm;
		bool inp_Deny;

		float inp_DeadZ = 0.3f;

		// Use this for initialization
		void Start ()
		{
				// GetCurrentTile picks the active piece from this array by index.
				players = new GameObject[4];
				players [0] = player1;
				players [1] = player2;
				players [2] = player3;
				players [3] = player4;

				CurrentPlayer = "1";
				activePlayer = 1;

				playerCanMove = true;
				gameIsOver = false;


				UIPortrait.GetComponent<Image> ().sprite = p1Portrait;

				winnerDisplay.SetActive (false);

				//get current player 
		     	GetCurrentTile ();



		}

		// Update is called once per frame
		void Update ()
		{

				InputCheck ();
				// Check who has won 
				if (gameIsOver && inp_Confirm) {
						// Once a winner is shown, the next confirm press reloads build-index scene
						// 0, and no other input is handled.
						Application.LoadLevel (0);
				} else if (!gameIsOver) {

						//Check if player can move
						if (activePlayer == 1 && GameManager.P1_AP > 0 || activePlayer == 2 && GameManager.P2_AP > 0 || activePlayer == 3 && GameManager.P3_AP > 0 || activePlayer == 4 && GameManager.P4_AP > 0) {
								// While points remain, movement stays allowed and the out-of-moves
								// flag is cleared every frame.
								playerCanMove = true;
								GameManager.noMoreMoves = false;
								//switch the player icon 
						} else if (!GameManager.noMoreMoves) {
								// Runs only once when points run out, because the branch is
								// skipped while noMoreMoves is already set. It hides every pip
								// display and raises the flag that CameraSetTarget and GameManager
								// watch.
								p1Pips.SetActive (false);
								p2Pips.SetActive (false);
								p3Pips.SetActive (false);
								p4Pips.SetActive (false);

								playerCanMove = false;
								GameManager.noMoreMoves = true;
						}	

						//switches visuals every fame for the current player
						if (playerCanMove) {
								// Pips are redrawn every frame while points remain, so the display
								// follows ReduceAP at once.
								SwapPlayerVisuals (); 
						}
			            //Check if player can move           
						if (playerCanMove && !isMoving) {
								//detects input from the user, movepoints, and places tiles
								if (inp_Up) {
										// Only one direction is tried per frame, in the order up,
										// down, left, right.
										AttemptMove (TileDirection.Up);

								} else if (inp_Down && currentTile.TileCoords.y != 0) {
										// Down is refused while the current tile sits on row y =
										// 0.
										AttemptMove (TileDirection.Down);
						
								} else if (inp_Left) {
										AttemptMove (TileDirection.Left);
	
								} else if (inp_Right) {
										AttemptMove (TileDirection.Right);
			
								}
						}
		                //player trying to switch to other player 
						if (inp_Confirm) {
								// If player 1 ends a turn on a tile where another player stood at
								// the end of their last turn, the corporate side wins before the
								// turn changes.
								if (activePlayer == 1) {
										if (currentTile == p2CurrentTile || currentTile == p3CurrentTile || currentTile == p4CurrentTile) {
												GameOver ("pmc");

										} else {
												ChangeTurns ();
										}
								} else {
										ChangeTurns ();
								}
						}


				}
		}

		//movement function that determines if a direction is valid and moves the player
		void AttemptMove (TileDirection dir)
		{
				// A direction in NeighborDirections leads to an existing tile. A direction found
				// only in PathDirections first has TileManager generate the tile next door. Any
				// other direction is refused and costs no point.
				bool shouldMove = false;
				switch (dir) {
				case TileDirection.Up:
						isMoving = true;
						if (currentTile.NeighborDirections.Contains (TileDirection.Up)) {
								shouldMove = true;
						} else if (currentTile.PathDirections.Contains (TileDirection.Up)) {
								shouldMove = true;
				
								// The new tile goes at the current coordinates plus
								// TileManager.vectors[2], with the current tile passed along.
								// Down, Left and Right below use indices 0, 1 and 3.
								TileManager.instance.GenerateTile (currentTile.TileCoords + TileManager.vectors [2], currentTile);
						} else {
								shouldMove = false;
						}
				 
						if (shouldMove) {
								// The piece moves, then one point is spent, then the raycast
								// refreshes currentTile from the new position.
								MoveUp ();
								ReduceAP ();
								GetCurrentTile ();
						}

						isMoving = false;
						break;
				case TileDirection.Down:
						isMoving = true;
				
						if (currentTile.NeighborDirections.Contains (TileDirection.Down)) {
								shouldMove = true;
						} else if (currentTile.PathDirections.Contains (TileDirection.Down)) {
								shouldMove = true;
				
								TileManager.instance.GenerateTile (currentTile.TileCoords + TileManager.vectors [0], currentTile);
						} else {
								shouldMove = false;
						}
						if (shouldMove) {
								MoveDown ();
								ReduceAP ();
								GetCurrentTile ();
						}

						isMoving = false;
						break;
				case TileDirection.Left:
						isMoving = true;
				
						if (currentTile.NeighborDirections.Contains (TileDirection.Left)) {
								shouldMove = true;
						} else if (currentTile.PathDirections.Contains (TileDirection.Left)) {
								shouldMove = true;
				
								TileManager.instance.GenerateTile (currentTile.TileCoords + TileManager.vectors [1], currentTile);
						} else {
								shouldMove = false;
						}
				 
						if (shouldMove) {
								MoveLeft ();
								ReduceAP ();
								GetCurrentTile ();
						}

						isMoving = false;
						break;
				case TileDirection.Right:
						isMoving = true;
			
						if (currentTile.NeighborDirections.Contains (TileDirection.Right)) {
								shouldMove = true;
						} else if (currentTile.PathDirections.Contains (TileDirection.Right)) {
								shouldMove = true;
				
								TileManager.instance.GenerateTile (currentTile.TileCoords + TileManager.vectors [3], currentTile);
						} else {
								shouldMove = false;
						}
				 
						if (shouldMove) {
								MoveRight ();
								ReduceAP ();
								GetCurrentTile ();
						}
						isMoving = false;
						break;
				}
		}

		/// <summary>
		/// Takes one point from the active player's counter in GameManager and mirrors it in
		/// CurrentPlayer_AP; for example, a hacker with 5 points drops to 4. Update only asks for a
		/// move while the counter is above zero, so it stops at 0.
		/// </summary>
		void ReduceAP ()
		{
				if (activePlayer == 1) {
						GameManager.P1_AP -= 1;
						CurrentPlayer_AP = GameManager.P1_AP.ToString ();
				} else if (activePlayer == 2) {
						GameManager.P2_AP -= 1;
						CurrentPlayer_AP = GameManager.P2_AP.ToString ();
				} else if (activePlayer == 3) {
						GameManager.P3_AP -= 1;
						CurrentPlayer_AP = GameManager.P3_AP.ToString ();
				} else if (activePlayer == 4) {
						GameManager.P4_AP -= 1;
						CurrentPlayer_AP = GameManager.P4_AP.ToString ();
				}
		}

		void GetCurrentTile ()
		{
				RaycastHit hit;
				// The ray starts one unit toward -z from the piece and points along +z into the
				// board, where it meets the tile collider. If nothing is hit, currentTile keeps
				// its previous value.
				Vector3 playerPos = players [activePlayer - 1].transform.position;
				playerPos.z = playerPos.z - 1;
				
				if (Physics.Raycast (playerPos, Vector3.forward * 2, out hit)) {
						currentTile = hit.collider.gameObject.GetComponent<Tile> ();
				}
		}


		//function changes the player turn and displays the correct UIPortrait 
		void ChangeTurns ()
		{


				// Refreshes currentTile so the position recorded below is the one the turn ended
				// on.
				GetCurrentTile ();
				// Check for overlap between the players
				if (activePlayer == 1) {
						p1CurrentTile = currentTile;		
						// The hacker wins by ending a turn on the tile whose coordinates equal
						// GameManager.MainframeCoords.
						if (p1CurrentTile.TileCoords == GameManager.instance.MainframeCoords) {
								GameOver ("hacker");
						}
				} else if (activePlayer == 2) {
						p2CurrentTile = currentTile;		
						// A corporate player who ends a turn on the tile where player 1 last ended
						// theirs wins for the corporate side.
						if (p2CurrentTile == p1CurrentTile) {
								GameOver ("pmc");
						}
				} else if (activePlayer == 3) {
						p3CurrentTile = currentTile;		
						if (p3CurrentTile == p1CurrentTile) {
								GameOver ("pmc");
						}
				} else if (activePlayer == 4) {
						p4CurrentTile = currentTile;		
						if (p4CurrentTile == p1CurrentTile) {
								GameOver ("pmc");
						}
				}
					
				// Turns run 1, 2, 3, 4 and back to 1. Wrapping from 4 completes a round, so
				// RoundOver runs before the next hacker turn.
				if (activePlayer != 4) {
						activePlayer += 1;
				} else if (activePlayer == 4) {
						activePlayer = 1;
						GameManager.instance.RoundOver ();
				}
				// The portrait shows the player who now has the turn.
				if (activePlayer == 1) {
						UIPortrait.GetComponent<Image> ().sprite = p1Portrait;

				} else if (activePlayer == 2) {
						UIPortrait.GetComponent<Image> ().sprite = p2Portrait;
				} else if (activePlayer == 3) {
						UIPortrait.GetComponent<Image> ().sprite = p3Portrait; 
				} else if (activePlayer == 4) {
						UIPortrait.GetComponent<Image> ().sprite = p4Portrait;	 
				}

				CurrentPlayer = activePlayer.ToString ();
				// The next player's moves start from the tile under that player's piece.
				GetCurrentTile ();
				// Clears the out-of-moves flag and refills every player's points from the starting
				// values.
				GameManager.noMoreMoves = false;
				GameManager.instance.ResetAP ();
		 
				SoundManager.instance.TurnChange ();
		}

		//sets the game over state and shows the winner

		void GameOver (string winner)
		{
				// Stops move and turn handling, so Update now only waits for confirm; a calling
				// ChangeTurns still finishes advancing the turn.
				gameIsOver = true;
				// "pmc" shows the corporate win sprite and sound and "hacker" shows the hacker
				// ones; any other string only ends the game.
				if (winner == "pmc") {
						winnerDisplay.SetActive (true);
						winnerDisplay.GetComponent<SpriteRenderer> ().sprite = pmcsWin;
				
						SoundManager.instance.WinCorp ();
			
				} else if (winner == "hacker") {
						winnerDisplay.SetActive (true);
						winnerDisplay.GetComponent<SpriteRenderer> ().sprite = hackerWins;
						SoundManager.instance.WinHacker ();
				}
		}

		//swaps out sprites to display the correct pip and correct pip amount
		void SwapPlayerVisuals ()
		{
				// Only the active player's pip object is shown, with its sprite picked by the
				// points left: 0 to 5 for the hacker and 0 to 3 for the others. A count outside
				// that range leaves the last sprite in place.
				if (activePlayer == 1) {
						p1Pips.SetActive (true);
						p2Pips.SetActive (false);
						p3Pips.SetActive (false);
						p4Pips.SetActive (false);


						if (GameManager.P1_AP == 5) {
								p1Pips.GetComponent<SpriteRenderer> ().sprite = p1Pips5;
						} else if (GameManager.P1_AP == 4) {
								p1Pips.GetComponent<SpriteRenderer> ().sprite = p1Pips4;
						} else if (GameManager.P1_AP == 3) {
								p1Pips.GetComponent<SpriteRenderer> ().sprite = p1Pips3;
						} else if (GameManager.P1_AP == 2) {
								p1Pips.GetComponent<SpriteRenderer> ().sprite = p1Pips2;
						} else if (GameManager.P1_AP == 1) {
								p1Pips.GetComponent<SpriteRenderer> ().sprite = p1Pips1;
						} else if (GameManager.P1_AP == 0) {
								p1Pips.GetComponent<SpriteRenderer> ().sprite = p1Pips0;
						}
 

				} else if (activePlayer == 2) {
						p1Pips.SetActive (false);
						p2Pips.SetActive (true);
						p3Pips.SetActive (false);
						p4Pips.SetActive (false);

						if (GameManager.P2_AP == 3) {
								p2Pips.GetComponent<SpriteRenderer> ().sprite = p2Pips3;
						} else if (GameManager.P2_AP == 2) {
								p2Pips.GetComponent<SpriteRenderer> ().sprite = p2Pips2;
						} else if (GameManager.P2_AP == 1) {
								p2Pips.GetComponent<SpriteRenderer> ().sprite = p2Pips1;
						} else if (GameManager.P2_AP == 0) {
								p2Pips.GetComponent<SpriteRenderer> ().sprite = p2Pips0;
						}

				} else if (activePlayer == 3) {
						p1Pips.SetActive (false);
						p2Pips.SetActive (false);
						p3Pips.SetActive (true);
						p4Pips.SetActive (false);
						if (GameManager.P3_AP == 3) {
								p3Pips.GetComponent<SpriteRenderer> ().sprite = p3Pips3;
						} else if (GameManager.P3_AP == 2) {
								p3Pips.GetComponent<SpriteRenderer> ().sprite = p3Pips2;
						} else if (GameManager.P3_AP == 1) {
								p3Pips.GetComponent<SpriteRenderer> ().sprite = p3Pips1;
						} else if (GameManager.P3_AP == 0) {
								p3Pips.GetComponent<SpriteRenderer> ().sprite = p3Pips0;
						}

				} else if (activePlayer == 4) {
						p1Pips.SetActive (false);
						p2Pips.SetActive (false);
						p3Pips.SetActive (false);
						p4Pips.SetActive (true);
						if (GameManager.P4_AP == 3) {
								p4Pips.GetComponent<SpriteRenderer> ().sprite = p4Pips3;
						} else if (GameManager.P4_AP == 2) {
								p4Pips.GetComponent<SpriteRenderer> ().sprite = p4Pips2;
						} else if (GameManager.P4_AP == 1) {
								p4Pips.GetComponent<SpriteRenderer> ().sprite = p4Pips1;
						} else if (GameManager.P4_AP == 0) {
								p4Pips.GetComponent<SpriteRenderer> ().sprite = p4Pips0;
						}

				}
		}

		//player piece movement functions
		void MoveUp ()
		{   
				// Each move function shifts the active piece by one world unit. It plays the
				// hacker move sound for player 1 and the corporate one for the others.
				if (activePlayer == 1) {
						player1.transform.position += new Vector3 (0, 1, 0);
						isMoving = false;
						SoundManager.instance.MoveHacker ();
				} else if (activePlayer == 2) {
						player2.transform.position += new Vector3 (0, 1, 0);
						isMoving = false;
						SoundManager.instance.MoveCorp ();
				} else if (activePlayer == 3) {
						player3.transform.position += new Vector3 (0, 1, 0);
						isMoving = false;
						SoundManager.instance.MoveCorp ();
				} else if (activePlayer == 4) {
						player4.transform.position += new Vector3 (0, 1, 0);
						isMoving = false;
						SoundManager.instance.MoveCorp ();
				}

		}

		void MoveDown ()
		{
				if (activePlayer == 1) {
						player1.transform.position += new Vector3 (0, -1, 0);
						SoundManager.instance.MoveHacker ();
				} else if (activePlayer == 2) {
						player2.transform.position += new Vector3 (0, -1, 0);
						SoundManager.instance.MoveCorp ();
				} else if (activePlayer == 3) {
						player3.transform.position += new Vector3 (0, -1, 0);
						SoundManager.instance.MoveCorp ();
				} else if (activePlayer == 4) {
						player4.transform.position += new Vector3 (0, -1, 0);
						SoundManager.instance.MoveCorp ();
				}
		}

		void MoveRight ()
		{
				if (activePlayer == 1) {
						player1.transform.position += new Vector3 (1, 0, 0);
						SoundManager.instance.MoveHacker ();
				} else if (activePlayer == 2) {
						player2.transform.position += new Vector3 (1, 0, 0);
						SoundManager.instance.MoveCorp ();
				} else if (activePlayer == 3) {
						player3.transform.position += new Vector3 (1, 0, 0);
						SoundManager.instance.MoveCorp ();
				} else if (activePlayer == 4) {
						player4.transform.position += new Vector3 (1, 0, 0);
						SoundManager.instance.MoveCorp ();
				}
		}

		void MoveLeft ()
		{

				if (activePlayer == 1) {
						player1.transform.position += new Vector3 (-1, 0, 0);
						SoundManager.instance.MoveHacker ();
				} else if (activePlayer == 2) {
						player2.transform.position += new Vector3 (-1, 0, 0);
						SoundManager.instance.MoveCorp ();
				} else if (activePlayer == 3) {
						player3.transform.position += new Vector3 (-1, 0, 0);
						SoundManager.instance.MoveCorp ();
				} else if (activePlayer == 4) {
						player4.transform.position += new Vector3 (-1, 0, 0);
						SoundManager.instance.MoveCorp ();
				}


		}


		//system for calculating input detections 
		void InputCheck ()
		{
				// GetKeyDown is true only in the frame a key goes down, so holding a key gives one
				// step per press. Arrow keys and WASD map to the same directions.
				if (Input.GetKeyDown ("up") || Input.GetKeyDown ("w")) {
						inp_Up = true;
				} else {
						inp_Up = false;
				}

				if (Input.GetKeyDown ("down") || Input.GetKeyDown ("s")) {
						inp_Down = true;
				} else {
						inp_Down = false;
				}

				if (Input.GetKeyDown ("left") || Input.GetKeyDown ("a")) {
						inp_Left = true;
				} else 
	
				{
						inp_Left = false;
				}

				if (Input.GetKeyDown ("right") || Input.GetKeyDown ("d")) {
						inp_Right = true;
				} else {
						inp_Right = false;
				}

				// Confirm comes from the "P1_Confirm" input button or either Enter key.
				if (Input.GetButtonDown ("P1_Confirm") || Input.GetKeyDown ("enter") || Input.GetKeyDown ("return")) {
						inp_Confirm = true;
				} else {
						inp_Confirm = false;
				}

				if (Input.GetButtonDown ("P1_Deny")) {
						inp_Deny = true;
				} else {
						inp_Deny = false;
				}

		}	

}
