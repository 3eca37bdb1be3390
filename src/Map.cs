using UnityEngine;
using ExtensityMethodLibrary;

/// <summary>
/// A road tile. Unturned it is entered from its -z side heading +z and left through outMapVec, a grid
/// step: (0,1) straight on, (1,0) or (-1,0) a bend.
/// </summary>
public class Map : MonoBehaviour {
	public bool easy;
	public bool medium;
	public bool hard;
	public Vector2 outMapVec = new Vector2(0, 1);

	/// <summary>
	/// inVec is the grid step that led into the tile. Either opening may be the way in: the tile turns
	/// by quarter turns until that one faces the tile it came from, and leaves through the other, so a
	/// bend turns left or right at random and never back.
	/// </summary>
	public void ChooseRotateRandom (Vector2 inVec) {
		Vector2 wayIn = new Vector2(0, -1);
		Vector2 wayOut = outMapVec;
		if (Random.Range(0, 2) == 1) {
			wayIn = outMapVec;
			wayOut = new Vector2(0, -1);
		}
		int turns = 0;
		// A quarter turn about y takes +z to +x, that is, the grid step (x,y) to (y,-x).
		for (; turns < 4 && wayIn != new Vector2(-inVec.x, -inVec.y); turns++) {
			wayIn = new Vector2(wayIn.y, -wayIn.x);
			wayOut = new Vector2(wayOut.y, -wayOut.x);
		}
		transform.eulerAngles = new Vector3(0, turns * 90, 0);
		outMapVec = wayOut;
	}

	/// <summary>
	/// Destroys the tile's bus stop, the child that holds its ParkArea, where it has one.
	/// </summary>
	public void DestoryBusStop () {
		ParkArea busStop = GetComponentInChildren<ParkArea>();
		if (busStop != null) {
			ExtensityMethod.DestroyObject(busStop.gameObject);
		}
	}
}
