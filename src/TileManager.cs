/*
 * Builds a grid of room tiles one at a time. Start fills the shared static lists Tiles and
 * TileCoords from the lobby tiles and six fixed coordinates, and sets instance, so GenerateTile
 * must run only after Start. Each GenerateTile call places a copy of the prefab and links it both
 * ways to existing neighbours whose paths face it. It then records the step from the previous
 * tile, rolls extra doors into empty sides and puts walls on closed sides. Last, it picks a
 * mainframe, terminal or carpet look using GameManager probabilities and adds the tile to Tiles,
 * so later calls can find it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TileManager : MonoBehaviour
{
	public	static	TileManager		instance;

	public	Tile					TilePrefab;

	public	Transform				Parent;

	/// <summary>
	/// Shared list of every placed tile. GenerateTile searches it from start to end for each side,
	/// so each call takes longer as the number of tiles grows.
	/// </summary>
	public	static	List<Tile>		Tiles;

	public	List<Tile>				LobbyTiles = new List<Tile>();

	public	static	List<Vector2>	TileCoords;

	/// <summary>
	/// Unit steps stored in the same order as TileDirection (Down=0, Left=1, Up=2, Right=3), so
	/// vectors[(int)d] is the offset for direction d. Both the neighbour scan and the previous-tile
	/// direction match depend on this order.
	/// </summary>
	public	static	Vector2[]		vectors = {
	                                      new Vector2(0,-1), 	//Down
	                                      new Vector2(-1,0), 	//Left
	                                      new Vector2(0,1), 	//Up
	                                      new Vector2(1,0)		//Right
	                                  };
	public	Sprite				tilespriteTerminal;

	public	Sprite				tilespriteMainframe;

	public	Sprite				tilespriteCarpet1;

	public	Sprite				tilespriteCarpet2;

	public	Sprite				tilespriteCarpet3;

	public	Sprite				tilespriteCarpet4;

	public	Sprite				tilespriteCarpet5;

	/// <summary>
	/// Start is called before the first frame update.
	/// </summary>
	void Start()
	{
		instance = this;
		// Assigning a new list drops any tiles added before Start. Copying the lobby tiles in lets
		// the first generated rooms link to them.
		Tiles = new List<Tile>();
		foreach (Tile t in LobbyTiles)
		{
			Tiles.Add (t);
		}

		List<Vector2> tileCoords = new List<Vector2> ();
		tileCoords.Add (new Vector2 (0, 0));
		tileCoords.Add (new Vector2 (1, 0));
		tileCoords.Add (new Vector2 (-1, 0));
		tileCoords.Add (new Vector2 (0, 1));
		tileCoords.Add (new Vector2 (1, 1));
		tileCoords.Add (new Vector2 (-1, 1));
		TileCoords = tileCoords;
	}

	/// <summary>
	/// Update is called once per frame, if the MonoBehaviour is enabled.
	/// </summary>
	void Update()
	{
	
	}

	/// <summary>
	/// Generates the tile.
	/// </summary>
	/// <param name="tileCoord">Tile coordinate.</param>
	/// <param name="tilePrevious">Tile previous.</param>
	public void GenerateTile(Vector2 tileCoord, Tile tilePrevious)
	{
		/* Neighbors additional */
		List<TileDirection> neighborDirections = new List<TileDirection>();
		
		// The Vector2 becomes a Vector3 with z 0, so the tile sits at its grid coordinate in world
		// units, one unit per cell.
		Tile tile = Instantiate(TilePrefab, tileCoord, this.transform.rotation) as Tile;
		
		tile.transform.parent = Parent;
		tile.gameObject.name = "Tile - " + tileCoord;
		
		tile.TileCoords = tileCoord;
		
		for (int i = 0; i < 4; i++)
		{
			switch (i)
			{
			//Down
			case 0:
				// Tiles on row y 0 never check downward, so they get neither a down neighbour nor
				// a down door candidate. The other three sides have no such limit.
				if (tile.TileCoords.y != 0)
				{
					Tile down = null;
					// If several tiles share the coordinate, the last one in Tiles is kept,
					// because the loop overwrites the variable on each match.
					foreach (Tile tt in Tiles)
					{
						if (tt.TileCoords == tileCoord + vectors[0])
							down = tt;
					}
					if (down != null)
					{
						// An existing tile counts as a neighbour only if it still lists a path
						// facing back toward this tile; the two are then linked both ways.
						if (!(tile.Neighbors.Contains(down)) && down.PathDirections.Contains(TileDirection.Up))
						{
							tile.Neighbors.Add (down);
							tile.NeighborDirections.Add (TileDirection.Down);
							down.Neighbors.Add (tile);
							down.NeighborDirections.Add (TileDirection.Up);
						}
					}
					else {
						neighborDirections.Add (TileDirection.Down);
					}
				}
				break;
				//Left
			case 1:
				Tile left = null;
				foreach (Tile tt in Tiles)
				{
					if (tt.TileCoords == tileCoord + vectors[1])
						left = tt;
				}
				if (left != null)
				{
					if (!(tile.Neighbors.Contains(left)) && left.PathDirections.Contains(TileDirection.Right))
					{
						tile.Neighbors.Add (left);
						tile.NeighborDirections.Add (TileDirection.Left);
						left.Neighbors.Add (tile);
						left.NeighborDirections.Add (TileDirection.Right);
					}
				}
				else {
					neighborDirections.Add (TileDirection.Left);
				}
				break;
				//Up
			case 2:
				Tile up = null;
				foreach (Tile tt in Tiles)
				{
					if (tt.TileCoords == tileCoord + vectors[2])
						up = tt;
				}
				if (up != null)
				{
					if (!(tile.Neighbors.Contains(up)) && up.PathDirections.Contains(TileDirection.Down))
					{
						tile.Neighbors.Add (up);
						tile.NeighborDirections.Add (TileDirection.Up);
						up.Neighbors.Add (tile);
						up.NeighborDirections.Add (TileDirection.Down);
					}
				}
				else {
					neighborDirections.Add (TileDirection.Up);
				}
				break;
				//Right
			case 3:
				Tile right = null;
				foreach (Tile tt in Tiles)
				{
					if (tt.TileCoords == tileCoord + vectors[3])
						right = tt;
				}
				if (right != null)
				{
					if (!(tile.Neighbors.Contains(right)) && right.PathDirections.Contains(TileDirection.Left))
					{
						tile.Neighbors.Add (right);
						tile.NeighborDirections.Add (TileDirection.Right);
						right.Neighbors.Add (tile);
						right.NeighborDirections.Add (TileDirection.Left);
					}
				}
				else {
					neighborDirections.Add (TileDirection.Right);
				}
				break;
			}
		}
		
		/* Neighbor creation */
		
		//direction from the previous tile to this one
		Vector2 direction = tileCoord - tilePrevious.TileCoords;
		// Down is only a default. If tilePrevious is not exactly one step away, none of the
		// matches below fires and Down stays. Example: new tile (2,1) and previous (1,1) give
		// direction (1,0), which equals vectors[3], so Right.
		TileDirection previousToNowDirection = TileDirection.Down;
		
		if (direction == vectors[0])
		{
			previousToNowDirection = TileDirection.Down;
		}
		else if (direction == vectors[1])
		{
			previousToNowDirection = TileDirection.Left;
		}
		else if (direction == vectors[2])
		{
			previousToNowDirection = TileDirection.Up;
		}
		else if (direction == vectors[3])
		{
			previousToNowDirection = TileDirection.Right;
		}
		
		
		//Add previous tile path directions & neighbors
		tilePrevious.PathDirections.Remove(previousToNowDirection);
		// The neighbour scan above has already linked the previous tile both ways, so this adds
		// the same link a second time.
		tilePrevious.Neighbors.Add (tile);
		tilePrevious.NeighborDirections.Add (previousToNowDirection);
		
		//Check for adding doors
		for (int i = 0; i < neighborDirections.Count; i++)
		{
			// Doors increases inside this loop, so each accepted door makes later candidates use
			// the next probability tier. With Doors at 0, or at 4 or more, no case matches and no
			// door is added. Example: Doors 1, candidates Left then Up. Left rolls 30, under
			// Probability_SecondDoor, so Doors becomes 2 and Up is rolled against
			// Probability_ThirdDoor.
			switch(tile.Doors)
			{
			case 1:
				
				// Range(0,100) with int arguments returns 0 to 99, so a probability of 100 always
				// passes and 0 never does.
				int SecondDoorValue = UnityEngine.Random.Range(0,100);
				
				if (SecondDoorValue < GameManager.instance.Probability_SecondDoor)
				{
					// The door is stored in PathDirections first, so the wall pass below skips
					// this side.
					tile.PathDirections.Add(neighborDirections[i]);
					tile.Doors++;
					
					DoorManager.SpawnDoor(tile.gameObject, neighborDirections[i]);
				}
				
				break;
				
			case 2:
				
				int ThirdDoorValue = UnityEngine.Random.Range(0,100);
				
				if (ThirdDoorValue < GameManager.instance.Probability_ThirdDoor)
				{
					tile.PathDirections.Add(neighborDirections[i]);
					tile.Doors++;
					DoorManager.SpawnDoor(tile.gameObject, neighborDirections[i]);
				}
				
				break;
				
			case 3:
				
				int FourthDoorValue = UnityEngine.Random.Range(0,100);
				
				if (FourthDoorValue < GameManager.instance.Probability_FourthDoor)
				{
					tile.PathDirections.Add(neighborDirections[i]);
					tile.Doors++;
					DoorManager.SpawnDoor(tile.gameObject, neighborDirections[i]);
				}
				
				break;
			}
		}


		//fills in walls around tile where there is neither a neighbor nor a door
		for (int i = 0; i < 4; i++)
		{
			switch (i)
			{
				//Down
			case 0:
				// A wall goes up only where a side has no neighbour link and no path. A path with
				// no neighbour stays open for a later tile.
				if (!(tile.NeighborDirections.Contains(TileDirection.Down)) && !(tile.PathDirections.Contains(TileDirection.Down)))
				{
					DoorManager.SpawnWall(tile.gameObject, TileDirection.Down);
				}
				break;
				//Left
			case 1:
				if (!(tile.NeighborDirections.Contains(TileDirection.Left)) && !(tile.PathDirections.Contains(TileDirection.Left)))
				{
					DoorManager.SpawnWall(tile.gameObject, TileDirection.Left);
				}
				break;
				//Up
			case 2:
				if (!(tile.NeighborDirections.Contains(TileDirection.Up)) && !(tile.PathDirections.Contains(TileDirection.Up)))
				{
					DoorManager.SpawnWall(tile.gameObject, TileDirection.Up);
				}
				break;
				//Right
			case 3:
				if (!(tile.NeighborDirections.Contains(TileDirection.Right)) && !(tile.PathDirections.Contains(TileDirection.Right)))
				{
					DoorManager.SpawnWall(tile.gameObject, TileDirection.Right);
				}
				break;
			}
		}
		
		
		//Main & Terminal
		// Only one mainframe is placed: the roll runs while none is in play.

		if (!GameManager.MainframeInPlay)
		{
			int MainframeValue = UnityEngine.Random.Range(0, 100);
			
			if (MainframeValue < GameManager.instance.Probability_Mainframe)
			{
				tile.IsMainframe = true;
				GameManager.MainframeInPlay = true;
				GameManager.instance.Mainframe = "MAINFRAME";
				GameManager.instance.MainframeCoords = tile.TileCoords;
				
				tile.GetComponent<SpriteRenderer>().sprite = tilespriteMainframe;
			}
		}
		// A tile that just became the mainframe skips the terminal roll, so the terminal sprite
		// never replaces the mainframe sprite.
		if (tile.IsMainframe == false)
		{
			int TerminalValue = UnityEngine.Random.Range(0,100);
			
			if (TerminalValue < GameManager.instance.Probability_Terminal)
			{
				tile.IsTerminal = true;
				tile.GetComponent<SpriteRenderer>().sprite = tilespriteTerminal;
			}
		}

		//Changing Tile Sprite To Carpet
		if (tile.IsMainframe == false && tile.IsTerminal == false)
		{
			// Int Range(0,5) returns 0 to 4, one value per carpet sprite, so each carpet has the
			// same chance and every value has a case.
			int carpetValue = UnityEngine.Random.Range (0, 5);

			switch (carpetValue)
			{
			case 0:
				tile.GetComponent<SpriteRenderer>().sprite = tilespriteCarpet1;
				break;
			case 1:
				tile.GetComponent<SpriteRenderer>().sprite = tilespriteCarpet2;
				break;
			case 2:
				tile.GetComponent<SpriteRenderer>().sprite = tilespriteCarpet3;
				break;
			case 3:
				tile.GetComponent<SpriteRenderer>().sprite = tilespriteCarpet4;
				break;
			case 4:
				tile.GetComponent<SpriteRenderer>().sprite = tilespriteCarpet5;
				break;
			}
		}
		
		// The tile is added last so the neighbour scan above never finds the new tile itself. From
		// the next call on, it can be linked to.
		TileCoords.Add (tileCoord);
		
		Tiles.Add (tile);
	}
}

/// <summary>
/// The member order must match the vectors array in TileManager, because both use the same 0 to 3
/// numbering.
/// </summary>
public	enum TileDirection {Down, Left, Up, Right}
