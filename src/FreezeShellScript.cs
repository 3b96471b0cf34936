/*
 * Freeze shell that bursts on its first trigger contact. It shows an explosion when the contact is
 * a tank or an enemy. Then every body on the "Player" layer within 0.75 units loses 5 hp. Enemies
 * hit set TurnControl.enemyDisrupted in campaign. Player one takes damage only when unshielded,
 * and is then flagged disrupted on MoveTank and on the campaign turn controller. A shell that
 * never touches anything is removed after 10 seconds.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class FreezeShellScript : MonoBehaviour {

    public int damage;
    public bool isEnemyShot;
    public GameObject Explosion;
    public GameObject playerControl;
    int closeDamage = 5;
    float areaofEffectFar = 0.75f;

    void OnTriggerEnter2D(Collider2D other)
    {

        if (other.gameObject.tag == "Player" || other.gameObject.tag == "Player One" || other.gameObject.tag == "Player Two" || other.gameObject.tag == "Enemy")
        {
            Instantiate(Explosion, transform.position, transform.rotation);
        }

        // The bit shift turns the "Player" layer index into a mask, so colliders on other layers
        // are ignored.
        Collider2D[] cols = Physics2D.OverlapCircleAll(transform.position, areaofEffectFar, 1 << LayerMask.NameToLayer("Player"));

        foreach (Collider2D col in cols)
        {
            Rigidbody2D rb = col.GetComponent<Rigidbody2D>();

            if (rb != null && rb.tag == "Player Two")
            {
                // Distance is measured to the body's position, not the collider's edge, so a
                // collider that reaches into the circle but whose body sits 0.8 units away takes
                // no damage.
                float distance = Vector2.Distance(rb.transform.position, transform.position);
                HealthScriptP2 health = rb.GetComponent<HealthScriptP2>();

                if (distance <= areaofEffectFar)
                {
                    health.hp -= closeDamage;
                }
            }

            if (rb != null && rb.tag == "Enemy")
            {
                float distance = Vector2.Distance(rb.transform.position, transform.position);
                HealthEnemyScript health = rb.GetComponent<HealthEnemyScript>();

                if (distance <= areaofEffectFar)
                {
                    health.hp -= closeDamage;
                    if (TurnControl.Instance.campaign)
                    {
                        TurnControl.Instance.enemyDisrupted = true;
                    }
                }
            }

            if (rb != null && rb.tag == "Player One")
            {
                float distance = Vector2.Distance(rb.transform.position, transform.position);
                HealthScript health = rb.GetComponent<HealthScript>();
                MoveTank move = rb.GetComponent<MoveTank>();

                // Only player one's shield is checked; a shielded tank takes neither the damage
                // nor the disruption.
                if (!health.shield)
                {
                    if (distance <= areaofEffectFar)
                    {
                        health.hp -= closeDamage;
                        move.disrupted = true;

                        if (TurnControl.Instance.campaign)
                        {
                            // playerControl is found in Start only in campaign, which matches this
                            // guard.
                            playerControl.GetComponent<PlayerTurnControlScriptC>().disrupted = true;
                        }
                    }
                }
            }
        }

        // The shell is removed on any trigger contact, including ones that damage nothing.
        Destroy(gameObject);
    }

    // Use this for initialization
    void Start () {

        if (TurnControl.Instance.campaign)
        {
            playerControl = GameObject.Find("TurnControl");
        }

        // Lifetime cap for a shell that never triggers.
        Destroy(this.gameObject, 10f);
    }

    void FixedUpdate()
    {
        Vector2 v = GetComponent<Rigidbody2D>().velocity;

        if (v != Vector2.zero)
        {
            // Points the shell's x axis along its flight; a zero velocity keeps the last heading.
            float angle = Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        }
    }

}
