/*
 * Rotates player two's barrel from its slider, mirrored so that its angles open toward the
 * opposite side.
 */
using UnityEngine;
using UnityEngine.UI;

public class BarrelP2 : MonoBehaviour {

	public GameObject barrel;
	public Quaternion angle;
	float zAngle;
	
	// Update is called once per frame
	void Update () {
		Slider angleControl = GameObject.Find("Barrel AngleP2").GetComponent<Slider>();
		// Slider 30 gives 150 degrees. TurnControl still gets the unmirrored slider value.
		zAngle = 180 - angleControl.value;
		barrel.transform.rotation = Quaternion.Euler (0, 0, zAngle);
		TurnControl.Instance.p2BarrelAngle = angleControl.value;
		angle = barrel.transform.rotation;
		PlayerControlP2.Instance.barrelAngle = angle;
	}
		
}
