using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The thief route: its robbers, each on a moto two levels above it.
/// </summary>
public class ThiefRoadContorller : MonoBehaviour {
	public static ThiefRoadContorller _instance;
	public List<normalRobberMove> Robbers = new List<normalRobberMove>();

	void Awake () {
		_instance = this;
	}

	/// <summary>
	/// Shows every robber not yet caught and sets it running.
	/// </summary>
	public void RunAllRobbers () {
		foreach (normalRobberMove robber in Robbers) {
			if (!robber.isCrash) {
				robber.transform.parent.parent.gameObject.SetActive(true);
				robber.isReadyToWalk = true;
				robber.FreshNpcState();
			}
		}
	}
}
