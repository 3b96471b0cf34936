/*
 * Applies napalm particle damage. On each particle collision it counts the collision events with
 * the hit object and subtracts 0.02 hp per event. This applies to an enemy, to player one unless
 * its shield is up, and to player two. For example, 5 events take 0.1 hp.
 */
using System.Collections.Generic;
using UnityEngine;

public class NapalmDamage : MonoBehaviour {

    public ParticleSystem part;
    public List<ParticleCollisionEvent> collisionEvents;

    void Start()
    {
        part = GetComponent<ParticleSystem>();
        collisionEvents = new List<ParticleCollisionEvent>();

    }

    void OnParticleCollision(GameObject other)
    {
        // GetCollisionEvents fills the reused list and returns the count, which sets how many 0.02
        // steps are taken.
        int collisonEvents = part.GetCollisionEvents(other, collisionEvents);

        Rigidbody2D rb = other.GetComponent<Rigidbody2D>();

        if (rb && rb.gameObject.tag == "Enemy")
        {
            HealthEnemyScript rbHealth = rb.GetComponent<HealthEnemyScript>();

            for (int i = 0; i < collisonEvents; i++)
            {
                rbHealth.hp = rbHealth.hp - 0.02f;
            }
        }

        if (rb && rb.gameObject.tag == "Player One")
        {
            HealthScript rbHealth = rb.GetComponent<HealthScript>();
            if (rbHealth.shield == false)
            {
                for (int i = 0; i < collisonEvents; i++)
                {
                    rbHealth.hp = rbHealth.hp - 0.02f;
                }

            }

        }
        if (rb && rb.gameObject.tag == "Player Two")
        {
            HealthScriptP2 rbHealth = rb.GetComponent<HealthScriptP2>();
            for (int i = 0; i < collisonEvents; i++)
            {
                rbHealth.hp = rbHealth.hp - 0.02f;
            }
        }

    }

}
