using UnityEngine;
using UnityEngine.UI;

public class BarrelMP : MonoBehaviour {

	public GameObject barrel;
	
	// Update is called once per frame
	void Update () {
		// Takes the angle stored by Barrel rather than reading a local slider, so the remote view
		// follows player one.
		float angleControl = TurnControl.Instance.p1BarrelAngle;
		barrel.transform.rotation = Quaternion.Euler (0, 0, angleControl);
	}
		
}
