/*
 * Pickup that heals the object tagged Player One once it comes within 0.75 units, then spawns a
 * heal effect and removes itself. The distance is checked every frame rather than through a
 * collider.
 */
using UnityEngine;

public class HealthCrate : MonoBehaviour {

	GameObject target;
	public GameObject healthExplosion;
	public float healAmount;
	// Use this for initialization
	void Start () {
		target = GameObject.FindGameObjectWithTag ("Player One");
	}
	
	// Update is called once per frame
	void Update () {
		if (target != null) {
			float distance = Vector2.Distance (target.transform.position, transform.position);
			if (distance <= 0.75f) {
				HealthScript health = target.GetComponent<HealthScript> ();
				// Healing is capped at the missing health: with a maximum of 200, hp 180 and
				// healAmount 50, it adds 20. A player at full health still uses up the crate and
				// gains 0.
				float tmp = health.maxHealth - health.hp;
				if (tmp >= healAmount) {
					health.hp = health.hp + healAmount;
				} else {
					health.hp = health.hp + tmp;
				}
				Instantiate (healthExplosion, transform.position, transform.rotation);
				Destroy (gameObject);
			}
		}
	}
}
