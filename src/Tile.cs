/*
 * Data for one board tile: grid coordinates, linked neighbor tiles, directions already joined to a
 * tile, open path directions not yet filled in, and terminal, mainframe and door markers.
 */
using UnityEngine;
using System.Collections.Generic;

public class Tile : MonoBehaviour {

	public Vector2 TileCoords;
	public List<Tile> Neighbors = new List<Tile>();
	public List<TileDirection> NeighborDirections = new List<TileDirection> ();
	public List<TileDirection> PathDirections = new List<TileDirection> ();

	public bool IsTerminal;
	public static bool HasTerminal;
	public bool IsMainframe;
	public static bool HasMainframe;
	public static SpriteRenderer TileSprite = null;

	public int Doors = 1;

}
