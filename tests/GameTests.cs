/*
 * Plays the example game end to end by calling Program.Open and Program.Give and stepping
 * Engine.Frame by hand, then checks the console text that Engine prints: "+" and "-" lines for
 * shown objects, and "sound", "camera", "scene" and "log" lines. xUnit makes a new GameTests for
 * each test, and its constructor sends Console output to a private buffer and reopens the menu
 * scene. Engine.quit and the GameManager counters are static and outlive a test, so test
 * parallelization is turned off.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each job as a player plays it: the example's scenes, its frame loop and typed lines, read back
/// from what is printed.
/// </summary>
public class GameTests {
	/// <summary>
	/// Holds all console output. Play and Wait empty it first, so the string each returns holds
	/// only what was printed during that call.
	/// </summary>
	StringWriter printed = new StringWriter ();

	public GameTests () {
		System.Console.SetOut (printed);
		Program.Open ();
		// One frame runs so the menu's Start methods run and its first view is printed before a
		// test begins. The next Play or Wait throws that output away.
		Wait (Program.FrameTime);
	}

	/// <summary>
	/// Gives each line in a frame of its own and lets three more frames run after it; returns what
	/// was printed meanwhile.
	/// </summary>
	string Play (params string[] lines) {
		printed.GetStringBuilder ().Clear ();
		foreach (string line in lines) {
			Program.Give (line);
			// Input is cleared at the end of each frame, so only the first of the four frames sees
			// the line. The other three let a scene that was asked for load at the end of that
			// frame and then run its Start.
			for (int i = 0; i < 4; i++) {
				Engine.Frame (Program.FrameTime);
			}
		}
		return printed.ToString ();
	}

	string Wait (float seconds) {
		printed.GetStringBuilder ().Clear ();
		// Frames run until the summed frame time reaches the given seconds. Wait(2) runs about 60
		// frames, and each one moves game time on by 1/30 s.
		for (float t = 0; t < seconds; t += Program.FrameTime) {
			Engine.Frame (Program.FrameTime);
		}
		return printed.ToString ();
	}

	[Fact]
	public void MenuShowsAndClosesCreditsStartsTheGameAndQuits () {
		string shown = Play ("Credits");
		Assert.Contains ("+ Close (0.0, 0.0, 0.0) CREDITS", shown);
		// The three menu buttons are hidden together and print in the order they were made. The
		// Close button shows at y 0 with its label, CREDITS.
		Assert.Contains ("- Start\n- Credits\n- Quit", shown);
		shown = Play ("Close");
		Assert.Contains ("- Close", shown);
		Assert.Contains ("+ Start (0.0, 1.0, 0.0) Start\n+ Credits (0.0, 0.0, 0.0) Credits\n+ Quit (0.0, -1.0, 0.0) Quit", shown);
		Assert.Contains ("scene 1", Play ("Start"));
		// The menu is rebuilt to test Quit. Engine.quit is then reset because it is static and
		// later tests need the frame loop.
		Program.Open ();
		Play ("Quit");
		Assert.True (Engine.quit);
		Engine.quit = false;
	}

	[Fact]
	public void NewGameShowsTheLobbyAndTheHackersTurn () {
		string shown = Play ("Start");
		Assert.Equal (6, Regex.Matches (shown, @"\+ Lobby - .* lobby").Count);
		Assert.Contains ("+ Hacker (0.0, 0.0, 0.0) hacker", shown);
		Assert.Equal (3, Regex.Matches (shown, @"\+ Guard . .* guard").Count);
		Assert.Contains ("+ Portrait (-4.0, 3.0, 0.0) p1Portrait", shown);
		// The suffix 5 matches the AP_Hacker value of 5 that BuildGame sets.
		Assert.Contains ("+ P1 pips (-4.0, 2.0, 0.0) p1Pips5", shown);
		Assert.Equal (new[] { 3, 3, 3 }, new[] { GameManager.P2_AP, GameManager.P3_AP, GameManager.P4_AP });
		Assert.Contains ("+ Round banner (0.0, 3.0, 0.0) ROUND 1", shown);
		Assert.DoesNotContain ("Winner", shown);
		Assert.DoesNotContain ("- Round banner", Wait (1.7f));
		// Four frames of Play plus 1.7 s, and then 0.3 s more, place the banner's removal at about
		// two seconds after it appears.
		Assert.Contains ("- Round banner", Wait (0.3f));
	}

	[Fact]
	public void MoveStepsThroughOpenSidesForOneAPAndRefusesWalls () {
		Play ("Start");
		// With no chance of a second door, the cell built at (0, 2) opens only toward (0, 1),
		// which the refused moves below rely on.
		GameManager.instance.Probability_SecondDoor = 0;
		string shown = Play ("up");
		Assert.Contains ("+ Hacker (0.0, 1.0, 0.0) hacker", shown);
		Assert.Contains ("+ P1 pips (-4.0, 2.0, 0.0) p1Pips4", shown);
		Assert.Contains ("sound sfxMoveHacker", shown);
		Assert.Contains ("camera (0.0, 1.0, -1.0) size 2", shown);
		Play ("w");
		// (0, 2) is walled on its left, top and right.
		Assert.DoesNotContain ("Hacker", Play ("a", "d", "w", "left", "right"));
		Play ("s", "down");
		Assert.DoesNotContain ("Hacker", Play ("down", "s"));
		// Counting from 5: up, w, s and down each cost one, which leaves 1. The refused presses of
		// a, d, w, left, right, down and s cost nothing.
		Assert.Equal (1, GameManager.P1_AP);

		// Two presses pass the turn from the hacker to guard 2, then to guard 3 at (0, 1). Guard 3
		// starts with 3 AP, so one step leaves 2.
		Play ("enter", "enter");
		shown = Play ("w");
		Assert.Contains ("+ Guard 3 (0.0, 2.0, 0.0) guard", shown);
		Assert.Contains ("+ P3 pips (-4.0, 2.0, 0.0) p3Pips2", shown);
		Assert.Contains ("sound sfxMoveCorp", shown);
		Play ("enter");
		shown = Play ("a");
		Assert.Contains ("+ Guard 4 (0.0, 1.0, 0.0) guard", shown);
		Assert.Contains ("+ P4 pips (-4.0, 2.0, 0.0) p4Pips2", shown);
	}

	[Fact]
	public void SteppingOntoAnEmptyCellBuildsATileByTheOdds () {
		Play ("Start");
		GameManager game = GameManager.instance;
		// Every door chance and the terminal chance set to 100 should give the new cell at (0, 2)
		// four doors and the terminal sprite.
		game.Probability_SecondDoor = game.Probability_ThirdDoor = game.Probability_FourthDoor = 100;
		game.Probability_Terminal = 100;
		string shown = Play ("w", "w");
		Tile built = TileManager.Tiles.Last ();
		Assert.Equal (new Vector2 (0, 2), built.TileCoords);
		Assert.Equal (new[] { TileDirection.Down }, built.NeighborDirections);
		Assert.Contains (TileDirection.Up, TileManager.Tiles.Find (t => t.TileCoords == new Vector2 (0, 1)).NeighborDirections);
		Assert.Equal (4, built.Doors);
		Assert.Contains ("+ Tile - (0.0, 2.0) (0.0, 2.0, 0.0) tilespriteTerminal", shown);
		// Door objects appear half a unit out on the three new sides. None is printed for the side
		// facing (0, 1).
		Assert.Contains ("+ Door(Clone) (-0.5, 2.0, 0.0) door\n+ Door(Clone) (0.0, 2.5, 0.0) door\n+ Door(Clone) (0.5, 2.0, 0.0) door", shown);
		Assert.DoesNotContain ("Wall", shown);

		game.Probability_SecondDoor = game.Probability_ThirdDoor = game.Probability_FourthDoor = 0;
		game.Probability_Terminal = 0;
		game.Probability_Mainframe = 100;
		shown = Play ("w");
		Assert.Contains ("+ Tile - (0.0, 3.0) (0.0, 3.0, 0.0) tilespriteMainframe", shown);
		Assert.Contains ("+ Wall(Clone) (-0.5, 3.0, 0.0) wall\n+ Wall(Clone) (0.0, 3.5, 0.0) wall\n+ Wall(Clone) (0.5, 3.0, 0.0) wall", shown);
		Assert.Equal (new Vector2 (0, 3), game.MainframeCoords);

		game.Probability_Mainframe = 0;
		// The hacker spends its last two AP. From (0, 3) it steps back down to (0, 2), then right
		// to build (1, 2), which links Down to lobby (1, 1) and Left to (0, 2).
		shown = Play ("s", "d");
		Assert.Matches (@"\+ Tile - \(1.0, 2.0\) \(1.0, 2.0, 0.0\) tilespriteCarpet[1-5]\n\+ Wall\(Clone\) \(1.0, 2.5, 0.0\) wall\n\+ Wall\(Clone\) \(1.5, 2.0, 0.0\) wall\n", shown);
		Assert.Equal (new[] { TileDirection.Down, TileDirection.Left }, TileManager.Tiles.Last ().NeighborDirections);

		// (1, 1) faced (1, 2) when it was built from (0, 2): guard 4 steps in, nothing is rebuilt.
		Play ("enter", "enter", "enter");
		shown = Play ("w");
		Assert.Contains ("+ Guard 4 (1.0, 2.0, 0.0) guard", shown);
		Assert.DoesNotContain ("Tile -", shown);
	}

	[Fact]
	public void EnterPassesTheTurnAndEveryFourthStartsARound () {
		Play ("Start", "d");
		Wait (2);
		string shown = Play ("enter");
		Assert.Contains ("+ Portrait (-4.0, 3.0, 0.0) p2Portrait", shown);
		Assert.Contains ("+ P2 pips (-4.0, 2.0, 0.0) p2Pips3", shown);
		Assert.Contains ("sound sfxTurnChange", shown);
		Assert.Equal (5, GameManager.P1_AP);
		shown = Play ("return", "P1_Confirm", "enter");
		Assert.Contains ("+ Portrait (-4.0, 3.0, 0.0) p1Portrait", shown);
		Assert.Contains ("+ Round banner (0.0, 3.0, 0.0) ROUND 2", shown);
		Assert.Contains ("sound sfxRoundChange", shown);
		// The second Play line ends two turns each way, so the turn returns to the hacker and
		// round 2 starts with terminal odds of 20.
		Assert.Equal (20, GameManager.instance.Probability_Terminal);
		Assert.DoesNotContain ("- Round banner", Wait (1.8f));
		Assert.Contains ("- Round banner", Wait (0.3f));
		int[] terminal = new int[5];
		for (int round = 2; round < 7; round++) {
			terminal [round - 2] = GameManager.instance.Probability_Terminal;
			Play ("enter", "enter", "enter", "enter");
		}
		// These are the terminal odds at the start of rounds 2 to 6, and round 7 still reads 40.
		// The odds go up by 10 at the start of each even-numbered round.
		Assert.Equal (new[] { 20, 20, 30, 30, 40 }, terminal);
		Assert.Equal (40, GameManager.instance.Probability_Terminal);
	}

	[Fact]
	public void OutOfMovesShowsTheEndTurnIconAndFramesTheBoardOnce () {
		Play ("Start");
		string shown = Play ("a", "d", "a", "d", "a");
		Assert.Contains ("- P1 pips", shown);
		Assert.Contains ("+ End turn icon (4.0, 3.0, 0.0) endTurnIcon", shown);
		// With all 5 AP spent on moves, the camera pulls back to cameraZoomOut and
		// zoomSizeFullBoard.
		Assert.Contains ("camera (0.0, 2.0, -10.0) size 6", shown);
		// Further moves print nothing, not even a camera line, so the board view is set once per
		// turn.
		Assert.Equal ("", Play ("d", "w"));
		shown = Play ("enter");
		Assert.Contains ("+ P2 pips (-4.0, 2.0, 0.0) p2Pips3", shown);
		Assert.Contains ("- End turn icon", shown);
		Assert.Contains ("camera (-1.0, 1.0, -1.0) size 2", shown);
	}

	[Fact]
	public void EndingATurnOnTheOthersTileWinsForTheCorporation () {
		// The hacker ends a turn on guard 2's tile.
		Play ("Start", "enter", "enter", "enter", "enter", "a", "w");
		string shown = Play ("enter");
		Assert.Contains ("+ Winner (0.0, 0.0, 0.0) pmcsWin", shown);
		Assert.Contains ("sound sfxWinCorp", shown);
		Assert.DoesNotContain ("Guard 2", Play ("s"));
		// After a win, moves are ignored, and enter returns to the menu at build index 0.
		Assert.Contains ("scene 0", Play ("enter"));

		// A new game starts afresh; guard 2 ends a turn on the hacker's tile.
		shown = Play ("Start");
		Assert.Contains ("+ Hacker (0.0, 0.0, 0.0) hacker", shown);
		Assert.Contains ("ROUND 1", shown);
		Assert.DoesNotContain ("Winner", shown);
		// Guard 2 goes from (-1, 1) down and right to the hacker's (0, 0) and ends its turn there.
		shown = Play ("enter", "s", "d", "enter");
		Assert.Contains ("+ Guard 2 (0.0, 0.0, 0.0) guard", shown);
		Assert.Contains ("+ Winner (0.0, 0.0, 0.0) pmcsWin", shown);
	}

	[Fact]
	public void MainframeOddsRiseUntilOneIsPlacedAndTheHackerWinsThere () {
		Play ("Start", "w", "w", "enter", "enter", "enter", "enter");
		Play ("enter", "enter", "enter", "enter");
		// Two full rounds bring the game to round 3, and the mainframe odds are 10 at that point.
		Assert.Equal (10, GameManager.instance.Probability_Mainframe);

		GameManager.instance.Probability_Mainframe = 100;
		// (2, 0) becomes the mainframe; (-2, 1), built by guard 2 in the same round, does not.
		Play ("s", "s", "d", "d", "a", "enter", "a", "enter", "enter");
		Assert.DoesNotContain ("Winner", Play ("enter"));
		Assert.Equal (0, GameManager.instance.Probability_Mainframe);

		string shown = Play ("d", "enter");
		Assert.Contains ("+ Winner (0.0, 0.0, 0.0) hackerWins", shown);
		Assert.Contains ("sound sfxWinHacker", shown);
		Play ("enter", "Start", "enter", "enter", "enter", "enter", "enter", "enter", "enter", "enter");
		// A new game played up to round 3 reads 10 again, so the odds start over with the game.
		Assert.Equal (10, GameManager.instance.Probability_Mainframe);
	}

	[Fact]
	public void ClickLogsTheTileUnderThePointerOnlyWithDebugOn () {
		Play ("Start");
		Assert.DoesNotContain ("log", Play ("click 400 300"));
		Assert.Contains ("DebugOn True", Play ("debug"));
		Assert.Contains ("log Lobby - (0.0, 0.0)", Play ("click 400 300"));
		// The camera sits at (0, 0) with size 2, so one pixel is 4/600 units. Pixel (600, 500) is
		// 200 pixels right of and above the centre, which is about (1.33, 1.33). That point lies
		// in the box around lobby (1, 1).
		Assert.Contains ("log Lobby - (1.0, 1.0)", Play ("click 600 500"));
		Play ("debug");
		Assert.DoesNotContain ("log", Play ("click 400 300"));
	}

	[Fact]
	public void EachSoundPlaysItsClipOnce () {
		string shown = Play ("Start", "d", "enter");
		// One move and one turn change must each print their clip exactly once.
		Assert.Single (Regex.Matches (shown, "sound sfxMoveHacker"));
		Assert.Single (Regex.Matches (shown, "sound sfxTurnChange"));
	}
}
