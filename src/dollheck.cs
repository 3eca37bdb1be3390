/*
 * Hides the doll at start; when a Player-tagged collider enters, shows the doll and hides both
 * thief meshes.
 */
using UnityEngine;

public class dollheck : MonoBehaviour {
    public GameObject doll;
    public SkinnedMeshRenderer thief1;
    public SkinnedMeshRenderer thief2;

	// Use this for initialization
	void Start () {
        doll.SetActive(false);
	}
	

	void OnTriggerEnter(Collider other)
	{

			if (other.gameObject.tag == "Player") {
				doll.SetActive(true);
				thief1.enabled = false;
				thief2.enabled = false;
			}

	}
}
