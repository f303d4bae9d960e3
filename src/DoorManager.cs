/*
 * Places door and wall pieces on one edge of a given tile. The prefab is spawned at the tile,
 * parented to it, turned 90 degrees for left and right edges, then shifted half a unit toward the
 * chosen side. Start copies the inspector prefabs into static fields, so the static spawn calls
 * only work after it has run.
 */
using UnityEngine;

public class DoorManager : MonoBehaviour {

	public GameObject DoorPrefab;
	private static GameObject drPrefab;

	public GameObject WallPrefab;
	private static GameObject wlPrefab;

	// Use this for initialization
	void Start () {

		drPrefab = DoorPrefab;
		wlPrefab = WallPrefab;
	
	}

	public static void SpawnDoor(GameObject tile, TileDirection dir){
		GameObject door = Instantiate(drPrefab, tile.transform.position, tile.transform.rotation) as GameObject;
		door.transform.parent = tile.transform;
		if (dir == TileDirection.Left || dir == TileDirection.Right) {
			// Left and right pieces are turned about the tile's forward axis, while up and down
			// pieces keep the tile's rotation.
			door.transform.Rotate(tile.transform.forward, 90);
		}

		switch (dir) {
		case TileDirection.Left:
			// Offsets are local to the parent tile, so on a one-unit tile Left at (-0.5, 0, 0)
			// lands on its left edge.
			door.transform.localPosition = new Vector3(-0.5f,0,0);
			break;
		case TileDirection.Down:
			door.transform.localPosition = new Vector3(0,-0.5f,0);
			break;
		case TileDirection.Up:
			door.transform.localPosition = new Vector3(0,0.5f,0);
			break;
		case TileDirection.Right:
			door.transform.localPosition = new Vector3(0.5f,0,0);
			break;
		}
	}

	public static void SpawnWall(GameObject tile, TileDirection dir){
		GameObject wall = Instantiate(wlPrefab, tile.transform.position, tile.transform.rotation) as GameObject;
		wall.transform.parent = tile.transform;
		if (dir == TileDirection.Left || dir == TileDirection.Right) {
			wall.transform.Rotate(tile.transform.forward, 90);
		}

		switch (dir) {
		case TileDirection.Left:
			wall.transform.localPosition = new Vector3(-0.5f,0,0);
			break;
		case TileDirection.Down:
			wall.transform.localPosition = new Vector3(0,-0.5f,0);
			break;
		case TileDirection.Up:
			wall.transform.localPosition = new Vector3(0,0.5f,0);
			break;
		case TileDirection.Right:
			wall.transform.localPosition = new Vector3(0.5f,0,0);
			break;
		}
	}
}
