/*
 * Each frame moves the robber at speed toward its current route point, lands on that point once
 * the rest of the way fits in one step, then aims at the next, and stays on the last. A crash or
 * an unset isReadyToWalk halts it; FreshNpcState copies that flag into the walk animation, so set
 * the flag first.
 */
using UnityEngine;

/// <summary>
/// A robber riding its route: from RoadPoints[RoadPointsIndex - 1] toward RoadPoints[RoadPointsIndex],
/// stopping at the last point.
/// </summary>
public class normalRobberMove : MonoBehaviour {
	public Animator anim;
	public CharacterController cc;
	public SimplePeopleSetter simplePeopleSetter;
	public Transform[] RoadPoints;
	public int RoadPointsIndex = 1;
	public float speed = 10;
	public float boostRate = 1.5f;
	public bool isReadyToWalk;
	public bool hasChecked;
	public bool isCrash;

	void Update () {
		if (!isReadyToWalk || isCrash || RoadPointsIndex >= RoadPoints.Length) {
			return;
		}
		Vector3 target = RoadPoints[RoadPointsIndex].position;
		float step = speed * Time.deltaTime;
		if (Vector3.Distance(transform.position, target) > step) {
			transform.position += (target - transform.position).normalized * step;
		} else {
			transform.position = target;
			if (RoadPointsIndex < RoadPoints.Length - 1) {
				RoadPointsIndex++;
			}
		}
	}

	public void FreshNpcState () {
		anim.SetInteger("walk", isReadyToWalk ? 1 : 0);
	}

	/// <summary>
	/// Calls compound: two calls at 1.5 give 2.25 times the speed.
	/// </summary>
	public void Boost () {
		speed *= boostRate;
	}

	public void OnCrash () {
		isCrash = true;
		isReadyToWalk = false;
		anim.SetInteger("crash", 1);
	}
}
