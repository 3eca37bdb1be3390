using UnityEngine;

/// <summary>
/// Sits on a separate "Cube" collider and points at the robber it stands for.
/// </summary>
public class tHIEF : MonoBehaviour {
	public GameObject thief;
}
