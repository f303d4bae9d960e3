// Does the engine's part: builds the two scenes in code from the game's classes, as the inspector
// would join them, registers them in build order (0 the menu, 1 the game), opens the menu and runs
// the frame loop at about 30 frames a second, giving each typed line to the next frame.
using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	public const float FrameTime = 1 / 30f;

	public static void Main () {
		Open ();
		BlockingCollection<string> lines = new BlockingCollection<string> ();
		new Thread (() => {
			string line;
			while ((line = Console.ReadLine ()) != null) {
				lines.Add (line);
			}
			lines.CompleteAdding ();
		}) { IsBackground = true }.Start ();
		while (!Engine.quit) {
			string line;
			if (lines.TryTake (out line)) {
				Give (line);
			} else if (lines.IsCompleted) {
				break;
			}
			Engine.Frame (FrameTime);
			Thread.Sleep ((int)(FrameTime * 1000));
		}
	}

	public static void Open () {
		Engine.scenes.Clear ();
		Engine.scenes.Add (BuildMenu);
		Engine.scenes.Add (BuildGame);
		Engine.Load (0);
	}

	/// <summary>
	/// A typed line: `click X Y` clicks the left button at that screen pixel; `debug` ticks or
	/// unticks DebugMaster.DebugOn; anything else is a key or button name given in the next frame,
	/// and the name of a shown menu button presses it.
	/// </summary>
	public static void Give (string line) {
		line = line.Trim ();
		string[] words = line.Split (' ');
		int x, y;
		DebugMaster debug = GameObject.FindObjectOfType<DebugMaster> ();
		if (words.Length == 3 && words [0] == "click" && int.TryParse (words [1], out x) && int.TryParse (words [2], out y)) {
			Input.Click (x, y);
		} else if (line == "debug" && debug != null) {
			debug.DebugOn = !debug.DebugOn;
			Console.WriteLine ("DebugOn " + debug.DebugOn);
		} else {
			Input.Give (line);
		}
	}

	static void BuildMenu () {
		MenuManager menu = new GameObject ("MenuManager").AddComponent<MenuManager> ();
		menu.btnStart = MenuButton ("Start", "Start", 1, menu.StartGame);
		menu.btnCredits = MenuButton ("Credits", "Credits", 0, menu.Credits);
		menu.btnQuit = MenuButton ("Quit", "Quit", -1, menu.Quit);
		menu.credits = MenuButton ("Close", "CREDITS", 0, menu.CloseCredits);
		menu.creditsBackground = new GameObject ("creditsBackground");
		menu.creditsBackground.transform.parent = menu.credits.transform;
		menu.creditsBackground.AddComponent<Image> ().sprite = new Sprite { name = "creditsBackground" };
	}

	static GameObject MenuButton (string name, string label, float y, Action onClick) {
		GameObject button = new GameObject (name);
		button.transform.position = new Vector3 (0, y, 0);
		button.AddComponent<Text> ().text = label;
		button.AddComponent<Button> ().onClick = onClick;
		return button;
	}

	static void BuildGame () {
		GameManager game = new GameObject ("GameManager").AddComponent<GameManager> ();
		game.AP_Hacker = 5;
		game.AP_Corp = 3;
		// Off the board: no tile is ever made there, so no win comes before a mainframe is placed.
		game.MainframeCoords = new Vector2 (0, -1);
		game.newRoundDisplay = new GameObject ("Round banner");
		game.newRoundDisplay.transform.position = new Vector3 (0, 3, 0);
		game.newRoundDisplay.AddComponent<Text> ();

		GameObject board = new GameObject ("Board");
		TileManager tiles = new GameObject ("TileManager").AddComponent<TileManager> ();
		Fill (tiles);
		tiles.Parent = board.transform;
		tiles.TilePrefab = Prefab ("Tile", null).AddComponent<Tile> ();
		tiles.TilePrefab.gameObject.AddComponent<Collider> ();
		Vector2[] lobby = { new Vector2 (0, 0), new Vector2 (1, 0), new Vector2 (-1, 0), new Vector2 (0, 1), new Vector2 (1, 1), new Vector2 (-1, 1) };
		foreach (Vector2 cell in lobby) {
			GameObject g = Shown ("Lobby - " + cell, cell, "lobby");
			g.transform.parent = board.transform;
			g.AddComponent<Collider> ();
			Tile tile = g.AddComponent<Tile> ();
			tile.TileCoords = cell;
			// Open out of every outer side but the bottom row's down side.
			if (cell.x == -1) {
				tile.PathDirections.Add (TileDirection.Left);
			} else if (cell.x == 1) {
				tile.PathDirections.Add (TileDirection.Right);
			}
			if (cell.y == 1) {
				tile.PathDirections.Add (TileDirection.Up);
			}
			tiles.LobbyTiles.Add (tile);
		}
		foreach (Tile a in tiles.LobbyTiles) {
			foreach (Tile b in tiles.LobbyTiles) {
				int side = Array.IndexOf (TileManager.vectors, b.TileCoords - a.TileCoords);
				if (side >= 0) {
					a.Neighbors.Add (b);
					a.NeighborDirections.Add ((TileDirection)side);
				}
			}
		}

		DoorManager doors = new GameObject ("DoorManager").AddComponent<DoorManager> ();
		doors.DoorPrefab = Prefab ("Door", "door");
		doors.WallPrefab = Prefab ("Wall", "wall");

		PlayerManager players = new GameObject ("PlayerManager").AddComponent<PlayerManager> ();
		Fill (players);
		players.player1 = Shown ("Hacker", new Vector3 (0, 0, 0), "hacker");
		players.player2 = Shown ("Guard 2", new Vector3 (-1, 1, 0), "guard");
		players.player3 = Shown ("Guard 3", new Vector3 (0, 1, 0), "guard");
		players.player4 = Shown ("Guard 4", new Vector3 (1, 1, 0), "guard");
		players.p1Pips = Shown ("P1 pips", new Vector3 (-4, 2, 0), null);
		players.p2Pips = Shown ("P2 pips", new Vector3 (-4, 2, 0), null);
		players.p3Pips = Shown ("P3 pips", new Vector3 (-4, 2, 0), null);
		players.p4Pips = Shown ("P4 pips", new Vector3 (-4, 2, 0), null);
		players.UIPortrait = new GameObject ("Portrait");
		players.UIPortrait.transform.position = new Vector3 (-4, 3, 0);
		players.UIPortrait.AddComponent<Image> ();
		players.winnerDisplay = Shown ("Winner", new Vector3 (0, 0, 0), null);

		Fill (new GameObject ("SoundManager").AddComponent<SoundManager> ());

		GameObject view = new GameObject ("Camera");
		view.transform.position = new Vector3 (0, 0, -10);
		view.AddComponent<Camera> ();
		CameraSetTarget target = view.AddComponent<CameraSetTarget> ();
		target.p1 = players.player1.transform;
		target.p2 = players.player2.transform;
		target.p3 = players.player3.transform;
		target.p4 = players.player4.transform;
		target.zoomSizePlayer = 2;
		target.zoomSizeFullBoard = 6;
		target.cameraZoomOut = new Vector3 (0, 2, -10);
		view.AddComponent<CameraOverlay> ().UI_EndTurnIcon = Shown ("End turn icon", new Vector3 (4, 3, 0), "endTurnIcon");
		view.AddComponent<DebugMaster> ();
		view.AddComponent<DebugTilePlacer> ();
	}

	static GameObject Shown (string name, Vector3 position, string sprite) {
		GameObject g = new GameObject (name);
		g.transform.position = position;
		g.AddComponent<SpriteRenderer> ().sprite = sprite == null ? null : new Sprite { name = sprite };
		return g;
	}

	static GameObject Prefab (string name, string sprite) {
		GameObject prefab = Shown (name, new Vector3 (), sprite);
		Engine.objects.Remove (prefab);
		return prefab;
	}

	/// <summary>
	/// Every Sprite and AudioClip field gets a blank placeholder named after the field.
	/// </summary>
	static void Fill (Component component) {
		foreach (FieldInfo field in component.GetType ().GetFields ()) {
			if (field.FieldType == typeof(Sprite) || field.FieldType == typeof(AudioClip)) {
				UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance (field.FieldType);
				asset.name = field.Name;
				field.SetValue (component, asset);
			}
		}
	}
}
