/*
 * Applies player two's angle from TurnControl to the barrel, mirrored as 180 minus that angle.
 */
using UnityEngine;
using UnityEngine.UI;

public class BarrelP2MP : MonoBehaviour {

	public GameObject barrel;
	float zAngle;
	
	// Update is called once per frame
	void Update () {
		float angleControl = TurnControl.Instance.p2BarrelAngle;
		zAngle = 180 - angleControl;
		barrel.transform.rotation = Quaternion.Euler (0, 0, zAngle);
	}
		
}
