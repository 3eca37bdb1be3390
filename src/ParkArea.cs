using UnityEngine;

/// <summary>
/// Marks a bus stop's parking area; the level lists the active ones for its missions.
/// </summary>
public class ParkArea : MonoBehaviour {
}
