/*
 * Shell that turns to face its velocity and, on touching a player or enemy, drops a signal at the
 * impact point. It then walks itself upward in a zigzag, spawning ten explosions. Any trigger
 * destroys it, and it expires after 10 s.
 */
using UnityEngine;

public class MeteorShowerScript : MonoBehaviour {

    public bool isEnemyShot;
    public GameObject Explosion;
    public GameObject Signal;

    void OnTriggerEnter2D(Collider2D other)
        
    {

        // Only these four tags start the shower; any other trigger just removes the shell below.
        if (other.gameObject.tag == "Player Two" || other.gameObject.tag == "Player" || other.gameObject.tag == "Player One" || other.gameObject.tag == "Enemy") 
        {

            // Set upright, and the explosions inherit it.
            transform.rotation = Quaternion.identity;
            // The signal goes at the impact point, before the shell starts moving.
            Instantiate(Signal, transform.position, transform.rotation);
            // The shell itself is moved, so each explosion is placed relative to the previous one.
            // The tenth lands (0.5, 13.5) from the impact point.
            transform.position += new Vector3 (-1, 5, 0);
            Instantiate(Explosion, transform.position, transform.rotation);
            transform.position += new Vector3 (2, .9f, 0);
            Instantiate(Explosion, transform.position, transform.rotation);
            transform.position += new Vector3 (-1.1f, 1.1f, 0);
            Instantiate(Explosion, transform.position, transform.rotation);
            transform.position += new Vector3 (1f, .8f, 0);
            Instantiate(Explosion, transform.position, transform.rotation);
            transform.position += new Vector3 (-1.5f, 1.1f, 0);
            Instantiate(Explosion, transform.position, transform.rotation);
            transform.position += new Vector3 (1.2f, 1f, 0);
            Instantiate(Explosion, transform.position, transform.rotation);
            transform.position += new Vector3 (-1.6f, .8f, 0);
            Instantiate(Explosion, transform.position, transform.rotation);
            transform.position += new Vector3 (-.6f, 1.1f, 0);
            Instantiate(Explosion, transform.position, transform.rotation);
            transform.position += new Vector3 (.9f, .8f, 0);
            Instantiate(Explosion, transform.position, transform.rotation);
            transform.position += new Vector3 (1.2f, .9f, 0);
            Instantiate(Explosion, transform.position, transform.rotation);

        }

        // Runs for every trigger, whether or not the shower fired.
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
