/*
 * Projectile that turns to face its velocity, explodes once at its position on its first trigger
 * contact and removes itself, or expires after 10 s.
 */
using UnityEngine;

public class MeteorScript : MonoBehaviour {

    public GameObject Explosion;
    /// <summary>
    /// Destroy takes effect only at the end of the frame, so without this guard more triggers in
    /// that frame would spawn extra explosions.
    /// </summary>
    private int a;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (a == 0)
        {
            Instantiate(Explosion, transform.position, transform.rotation);
            a++;
            Destroy(gameObject);
        }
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
