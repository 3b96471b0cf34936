using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Applies damage from particle collisions to objects with a Rigidbody2D tagged Enemy, Player One
/// or Player Two. Each tag uses its own health component's hp.
/// </summary>
public class LaserTripDamage : MonoBehaviour
{
	public ParticleSystem part;
	public List<ParticleCollisionEvent> collisionEvents;

	public float damage;

	void Start()
	{
		part = GetComponent<ParticleSystem>();
		collisionEvents = new List<ParticleCollisionEvent>();
	}

	void OnParticleCollision(GameObject other)
	{
		// Fills the reused list and returns how many collision events this particle system had
		// with that object.
		int numCollisionEvents = ParticlePhysicsExtensions.GetCollisionEvents(part, other, collisionEvents);

		// Objects without a Rigidbody2D take no damage.
		Rigidbody2D rb = other.GetComponent<Rigidbody2D>();
		if (rb && rb.gameObject.tag == "Enemy") {
			HealthEnemyScript health = rb.GetComponent<HealthEnemyScript> ();
			// Damage is applied once per event, so 3 events with damage 5 remove 15 hp.
			for (int i = 0; i < numCollisionEvents; i++) {
					health.hp -= damage;
			}
		}
		if (rb && rb.gameObject.tag == "Player One") {
			HealthScript health = rb.GetComponent<HealthScript> ();
			for (int i = 0; i < numCollisionEvents; i++) {
				health.hp -= damage;
			}
		}
		if (rb && rb.gameObject.tag == "Player Two") {
			HealthScriptP2 health = rb.GetComponent<HealthScriptP2> ();
			for (int i = 0; i < numCollisionEvents; i++) {
				health.hp -= damage;
			}
		}
	}
}
