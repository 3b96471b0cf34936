/*
 * A rock that turns to face its velocity every physics step and removes itself after 10 s. On
 * touching any trigger it is destroyed; if the other object is tagged as a player or an enemy, it
 * first spawns a signal at the contact point and an explosion 5 units higher.
 */
using UnityEngine;

public class RockWallScriptMP : MonoBehaviour {

	public GameObject Explosion;
	public GameObject Signal;

	private Vector3 exPos;

	void OnTriggerEnter2D(Collider2D other){

		// Set upright; the spawned signal and explosion take this rotation.
		transform.rotation = Quaternion.identity;

		if (other.gameObject.tag == "Player" || other.gameObject.tag == "Player One" || 
			other.gameObject.tag == "Player Two" || other.gameObject.tag == "Enemy") {

			Instantiate (Signal, transform.position, transform.rotation);
			transform.position += new Vector3 (0,5,0);
			Instantiate (Explosion, transform.position, transform.rotation);
		}

		Destroy (gameObject);
	}

	void Start(){

		Destroy (gameObject, 10f);
	}

	void FixedUpdate () {

		Vector2 velocity = GetComponent<Rigidbody2D> ().velocity;

		// Zero velocity is skipped because Atan2(0, 0) is 0, which would snap the rock flat.
		if (velocity != Vector2.zero)
		{
			float angle = Mathf.Atan2(velocity.y, velocity.x) * Mathf.Rad2Deg;
			transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
		}

	}
		
}
