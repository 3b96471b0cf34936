/*
 * Damages whatever the spout's particles hit. Each collision event against a body tagged "Enemy",
 * "Player", "Player One" or "Player Two" takes 0.4 hp from that body's health script.
 */
using UnityEngine;
using System.Collections.Generic;

public class FireSpoutDamage : MonoBehaviour {

    public ParticleSystem part;
    public List<ParticleCollisionEvent> collisionEvents;

    // Use this for initialization
    void Start()
    {
        part = GetComponent<ParticleSystem>();
        collisionEvents = new List<ParticleCollisionEvent>();
    }

    void OnParticleCollision(GameObject other)
    {
        // Fills the reused list with this frame's hits on that object and returns how many there
        // were.
        int numCollisionEvents = ParticlePhysicsExtensions.GetCollisionEvents(part, other, collisionEvents);
        Rigidbody2D rb = other.GetComponent<Rigidbody2D>();

        if (rb && rb.gameObject.tag == "Enemy")
        {
            HealthEnemyScript health = rb.GetComponent<HealthEnemyScript>();

            // Damage scales with the number of hits; five particles landing at once remove 2.0 hp.
            for (int i = 0; i < numCollisionEvents; i++)
            {
                health.hp -= 0.4f;
            }
        }

        // && binds tighter than ||, so each tag test has its own rb check; "Player" and "Player
        // One" both use HealthScript.
        if (rb && rb.gameObject.tag == "Player One" || rb && rb.gameObject.tag == "Player")
        {
            HealthScript health = rb.GetComponent<HealthScript>();

            for (int i = 0; i < numCollisionEvents; i++)
            {
                health.hp -= 0.4f;
            }
        }

        if (rb && rb.gameObject.tag == "Player Two")
        {
            HealthScriptP2 health = rb.GetComponent<HealthScriptP2>();

            for (int i = 0; i < numCollisionEvents; i++)
            {
                health.hp -= 0.4f;
            }
        }
    }
}
