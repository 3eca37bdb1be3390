using UnityEngine;

/// <summary>
/// Marks a tile's parking lot; the level finds it by type.
/// </summary>
public class ParkingLotControl : MonoBehaviour {
}
