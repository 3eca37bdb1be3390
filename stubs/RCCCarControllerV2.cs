// Stand-in for the car controller asset RCCCarControllerV2: the driving is the asset's, and the
// scripts only turn the player's control of the car off and on.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour {
	public bool canControl = true;
}
