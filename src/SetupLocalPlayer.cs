/*
 * On a networked tank not owned by this client, Start switches off the movement, firing and barrel
 * scripts.
 */
using UnityEngine;
using UnityEngine.Networking;

public class SetupLocalPlayer : NetworkBehaviour {

	// Use this for initialization
	void Start () {
		if(!isLocalPlayer){
                 GetComponent<MoveTank>().enabled = false;
                 
                 GetComponent<FireCannon>().enabled = false;
                 GetComponent<Barrel>().enabled = false;
            }
	}
}
