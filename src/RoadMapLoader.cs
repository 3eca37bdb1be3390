using UnityEngine;

/// <summary>
/// The tile library that RoadMapCreator lays its road from.
/// </summary>
public class RoadMapLoader : MonoBehaviour {
	public GameObject[] maps;
	public GameObject startMap;
	public GameObject endMap;
}
