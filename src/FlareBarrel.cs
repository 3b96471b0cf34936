/*
 * Forces the object's rotation to -25 degrees about z every frame, replacing any other rotation.
 */
using UnityEngine;

public class FlareBarrel : MonoBehaviour {

	void Update () {

        transform.rotation = Quaternion.Euler(0, 0, -25f);
    }
}
