/*
 * Mine that explodes when any trigger collider touches it. It also explodes while Player One is
 * within 0.75 units without a shield, taking 25 hp from Player One.
 */
using DigitalRuby.Pooling;
using UnityEngine;

public class MineScript : MonoBehaviour {

    private GameObject target; 
    public int health = 1;

    public GameObject mineExplosion;

    // Use this for initialization
    void Start () {

        // Only Player One is watched for the proximity check.
        target = GameObject.FindGameObjectWithTag("Player One");



    }

    /// <summary>
    /// Any trigger contact sets the mine off, without damage from this script.
    /// </summary>
    void OnTriggerEnter2D(Collider2D otherCollider)
    {
        Instantiate(mineExplosion, transform.position, transform.rotation);
        Destroy(gameObject);

    }

    // Update is called once per frame
    void Update () {

        if (target != null)
        {
            float distance = Vector2.Distance(target.transform.position, transform.position);

            // Setting explosion 

            if (distance <= .75f) {

                HealthScript health = target.GetComponent<HealthScript>();

                // A shielded player in range leaves the mine in place, and it is checked again
                // next frame.
                if (health.shield == false)
                {

                    health.hp = health.hp - 25;

                    Instantiate(mineExplosion, transform.position, transform.rotation);
                    Destroy(gameObject);
                }
            }
        }

    }

}
