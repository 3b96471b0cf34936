/*
 * Shell that turns to face its velocity. On its first trigger it spawns a pooled explosion and
 * damages every Player One, Player Two or Enemy body found within areaofEffect on the Player
 * layer, then removes itself.
 */
using DigitalRuby.Pooling;
using UnityEngine;

public class MiniGunShellScript : MonoBehaviour {

    public int damage = 1;
    private float areaofEffect = 0.75f;
    /// <summary>
    /// Limits damage to Player One to once per shell.
    /// </summary>
    private int a;
    public bool isEnemyShot;

    public string explosionKey;
 
     

    void OnTriggerEnter2D(Collider2D other)
    {

        GameObject cloneEx = SpawningPool.CreateFromCache(explosionKey);

        cloneEx.transform.position = transform.position;

        // Only colliders on the layer named Player are found.
        Collider2D[] targets2 = Physics2D.OverlapCircleAll(transform.position, areaofEffect, 1 << LayerMask.NameToLayer("Player"));


        foreach (Collider2D target2 in targets2)
        {

            Rigidbody2D rb2 = target2.GetComponent<Rigidbody2D>();

            // && binds tighter than ||, so each tag test is guarded by its own null check.
            if (rb2 != null && rb2.tag == "Player Two" || rb2 != null && rb2.tag == "Enemy" || rb2 != null && rb2.tag == "Player One")
            {

                if (rb2.tag == "Player One" && a<1) {

                    // The overlap tests collider shapes but this tests the body position, so a
                    // body can be found yet be out of range. Example: a body centre 0.9 away,
                    // radius 0.75, gets no damage.
                    float distance = Vector2.Distance(rb2.transform.position, transform.position);

                    HealthScript health = rb2.GetComponent<HealthScript>();

                    // Only the Player One branch checks the shield.
                    if (health.shield == false && distance <= areaofEffect)
                    {
                        health.hp -= damage;
                    }
                    a++;
                }

                if (rb2.tag == "Player Two")
                {
                    float distance = Vector2.Distance(rb2.transform.position, transform.position);

                    HealthScriptP2 health = rb2.GetComponent<HealthScriptP2>();

                    if (distance <= areaofEffect)
                    {
                        health.hp -= damage;
                    }
                }

                if (rb2.tag == "Enemy")
                {
                    float distance = Vector2.Distance(rb2.transform.position, transform.position);

                    HealthEnemyScript health = rb2.GetComponent<HealthEnemyScript>();

                    if (distance <= areaofEffect)
                    {
                        health.hp -= damage;
                    }
                }

            }
        }

        // The shell is removed after its first trigger.
        Destroy(gameObject);


    }


    // Use this for initialization
    void Start () {
        Destroy(gameObject, 10);
    }
	
	void FixedUpdate () {

        Vector2 v = GetComponent<Rigidbody2D>().velocity;
        if (v != Vector2.zero)
        {
            //rotates shell to point in the direction of travel
            float angle = Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);

        }
    }
}
