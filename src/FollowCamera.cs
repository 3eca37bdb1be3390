using UnityEngine;

/// <summary>
/// The camera rig: one child camera a view.
/// </summary>
public class FollowCamera : MonoBehaviour {

	public void ChangeCameraByName (string name) {
		for (int i = 0; i < transform.childCount; i++) {
			transform.GetChild(i).gameObject.SetActive(transform.GetChild(i).name == name);
		}
	}
}
