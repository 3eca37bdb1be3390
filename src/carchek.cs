/*
 * When a Player-tagged collider first enters this trigger, CheckCar runs 0.1 s later on the parent
 * robber mover, setting its cash animation and walking state.
 */
using UnityEngine;

public class carchek : MonoBehaviour {
    
    public normalRobberMove move;
    bool hasCheck = false;




    void OnTriggerEnter(Collider other) {
        if (move == null) {
            move = GetComponentInParent<normalRobberMove>();
        }
        if (other.gameObject.tag == "Player"&&!hasCheck)
        {
            hasCheck = true;
            Invoke("CheckCar",0.1f);
        }
    }
    public void CheckCar()
    {
        move.anim.SetInteger("cash", 1);
        move.isReadyToWalk = true;
        move.FreshNpcState();
        // Boost runs only while this robber's hasChecked is still false, so several checkers boost
        // it once.
        if (!move.hasChecked)
        {
            move.Boost();
        }
        move.hasChecked = true;
    }
}
