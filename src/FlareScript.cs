/*
 * Removes the flare 1.5 seconds after it spawns, and on each physics step points its x axis along
 * its velocity.
 */
using UnityEngine;

public class FlareScript : MonoBehaviour {

	// Use this for initialization
	void Start () {

        Destroy(this.gameObject, 1.5f);
    }

    void FixedUpdate()
    {
        Vector2 v = GetComponent<Rigidbody2D>().velocity;

        if (v != Vector2.zero)
        {
            // Atan2 gives the heading of the velocity; a velocity of (1, 1) gives 45 degrees. A
            // zero velocity is skipped, so the last heading stays.
            float angle = Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        }
    }
}
