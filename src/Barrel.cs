/*
 * Each frame rotates player one's barrel to the Barrel Angle slider value on z and publishes it to
 * PlayerControl and TurnControl.
 */
using UnityEngine;
using UnityEngine.UI;

public class Barrel : MonoBehaviour {

	public GameObject barrel;
	public Quaternion angle;
	
	// Update is called once per frame
	void Update () {
		Slider angleControl = GameObject.Find("Barrel Angle").GetComponent<Slider>();
		barrel.transform.rotation = Quaternion.Euler (0, 0, angleControl.value);
		angle = barrel.transform.rotation;
		PlayerControl.Instance.barrelAngle = angle;
		TurnControl.Instance.p1BarrelAngle = angleControl.value;
	}
		
}
