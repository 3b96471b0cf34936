using UnityEngine;

public class TankSmokeUp : MonoBehaviour {
	public GameObject tankDir;
	Quaternion up;

	void Update () {
		float tZ = tankDir.transform.eulerAngles.z; // Takes the z rotation of the tank 
		float tempZ = tZ - 90; // Little bit cumbersome but minuses 90 from the z axis
		// The result is applied as an x rotation.
		up = Quaternion.Euler(tempZ, 0, 0); // Redefines the Quaternion with the new angle
		transform.rotation = up; // Rotates the smoke image
	}
}
