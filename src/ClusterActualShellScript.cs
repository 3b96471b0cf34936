using UnityEngine;
using DigitalRuby.Pooling;

public class ClusterActualShellScript : MonoBehaviour {

 
    /// <summary>
    /// Must match a key registered with SpawningPool, since the explosion is taken from the pool
    /// rather than instantiated.
    /// </summary>
    public string explosionKey;

    int doOnce = 0;


    void OnTriggerEnter2D(Collider2D other)
    {


        // Guards against several triggers entering in the same frame before Destroy takes effect
        // at the end of that frame.
        if (doOnce == 0)
        {


            GameObject explosion = SpawningPool.CreateFromCache(explosionKey);
            explosion.transform.position = transform.position;

            doOnce++;
            Destroy(gameObject); // otherwise it will keep hitting the trigger at this frame and that will result in an extra explosions.
        }
    }



    // Use this for initialization
    void Start ()
    {

        // Lifetime cap of 10 seconds, so a shell that never hits anything still gets removed.
        Destroy(gameObject, 10);

    }


    void FixedUpdate()
    {
        Vector2 v = GetComponent<Rigidbody2D>().velocity;
        // A zero velocity gives no direction, so the last rotation is kept instead of snapping to
        // angle 0.
        if (v != Vector2.zero)
        {
            // The nose faces the flight path, e.g. v = (1, 1) gives 45 degrees about the z axis.
            float angle = Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        }

    }

}
