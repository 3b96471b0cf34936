/*
 * Drives a shot that picks a target and acts as an auto-gun. While the target is between 1 and 5
 * units away, it turns toward it and spawns gunExplosion on it, limited by a short cooldown;
 * otherwise it faces its direction of travel. On any trigger contact it deals area damage to
 * tagged tanks nearby and destroys itself. It also expires 10 seconds after Start.
 */
using UnityEngine;

public class MGScript : MonoBehaviour {

    GameObject target;
    float distance;
    public bool isEnemyShot;
    int damage = 10;
    float areaofEffect = 0.75f;
    public GameObject Explosion;
    public GameObject gunExplosion;
    public GameObject muzzleFlash;

    private float _nextFireTime;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player One" || other.gameObject.tag == "Player Two" || other.gameObject.tag == "Enemy" || other.gameObject.tag == "Player") {
            Instantiate (Explosion, transform.position, transform.rotation);
        }
        // Only colliders on the Player layer are gathered; the bit shift turns the layer index
        // into a mask.
        Collider2D[] inRadius = Physics2D.OverlapCircleAll(transform.position, areaofEffect, 1 << LayerMask.NameToLayer("Player"));
        foreach (Collider2D collider in inRadius) {
            Rigidbody2D rb = collider.GetComponent<Rigidbody2D>();
            // Each tag maps to a different health component, and a body within the radius loses 10
            // hp per contact, so hp 50 becomes 40.
            if (rb != null && rb.tag == "Player One" || (rb != null && rb.tag == "Player Two") || (rb!= null && rb.tag == "Enemy")) {
                if (rb.tag == "Player One") {
                    float distance = Vector2.Distance (rb.transform.position, transform.position);
                    HealthScript P1AOE = rb.GetComponent<HealthScript>();
                    if (distance <= areaofEffect) {
                        P1AOE.hp -= damage;
                    }
                }
                if (rb.tag == "Player Two") {
                    float distance = Vector2.Distance (rb.transform.position, transform.position);
                    HealthScriptP2 P2AOE = rb.GetComponent<HealthScriptP2>();
                    if (distance <= areaofEffect) {
                        P2AOE.hp -= damage;
                    }
                }
                if (rb.tag == "Enemy") {
                    float distance = Vector2.Distance (rb.transform.position, transform.position);
                    HealthEnemyScript EnemyAOE = rb.GetComponent<HealthEnemyScript>();
                    if (distance <= areaofEffect) {
                        EnemyAOE.hp -= damage;
                    }
                }
            }
        }

        // This runs on every trigger contact, even with colliders that are not tanks.
        Destroy(gameObject);
    }

	// Use this for initialization
	void Start () {
        // Against the AI the target is the first object tagged Enemy. In hot-seat or multiplayer,
        // a shot that starts within 3 units of Player1Spawn targets Player Two, and any other shot
        // targets Player One.
        if (TurnControl.Instance.hotSeat == false && TurnControl.Instance.multiplayer == false) {
            target = GameObject.FindGameObjectWithTag ("Enemy");
        } else {
            GameObject spawn = GameObject.Find ("Player1Spawn");
            float dist = Vector2.Distance (spawn.transform.position, transform.position);
            if (dist <= 3) {
                target =  GameObject.FindGameObjectWithTag ("Player Two");
            } else {
                target = GameObject.FindGameObjectWithTag ("Player One");
            }
        }

        
        // Removes the shot after 10 seconds if it never touches anything.
        Destroy (gameObject, 10);
	}

    void FixedUpdate () {
        distance = Vector2.Distance(target.transform.position, transform.position);
        var dir = GetComponent<Rigidbody2D>().velocity;

        // Between 1 and 5 units the shot fires; closer or farther, it only faces its velocity.
        if (distance <= 5 && distance >= 1) {
            if (Time.time > _nextFireTime) {
                transform.right = target.transform.position - transform.position;
                Instantiate(gunExplosion, target.transform.position, transform.rotation);
                // 40f / 1000f is 0.04, so Time.time must pass this point before the next burst,
                // which gives at most one burst per 0.04 seconds.
                _nextFireTime = Time.time + 40f / 1000f;
            }
        } else {
            // At rest the last rotation is kept.
            if (dir != Vector2.zero) {
                // A velocity of (1, 1) gives 45 degrees about the z axis.
                float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
                transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
            }
        }
    }
}
