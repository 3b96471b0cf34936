/*
 * One-shot projectile: its first trigger contact spawns one explosion and destroys it. Otherwise
 * it lives 10 seconds while FixedUpdate turns it to face its velocity.
 */
using UnityEngine;

public class AirStrikeShellScript : MonoBehaviour {

	public GameObject Explosion;
	int hitCount;

	void OnTriggerEnter2D(Collider2D other){
		
		// Destroy takes effect later, so the counter keeps a second contact in the same frame from
		// adding another explosion.
		if (hitCount == 0) { 
			Instantiate (Explosion, transform.position, transform.rotation);
			hitCount++;
			Destroy (gameObject);
		}
	}
	void Start () {
		Destroy (gameObject, 10);
	}

	void FixedUpdate(){
		Vector2 v = GetComponent<Rigidbody2D>().velocity;
		if(v != Vector2.zero){
			// Velocity (1, 1) gives 45 degrees about the z axis; at zero velocity the last
			// rotation is kept.
			float ang = Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg;
			transform.rotation = Quaternion.AngleAxis (ang, Vector3.forward);
		}

	}
}
