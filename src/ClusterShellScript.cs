using UnityEngine;

public class ClusterShellScript : MonoBehaviour {

    public GameObject Explosion;

    int doOnce = 0;


    void OnTriggerEnter2D(Collider2D other)
    {


        // Prevents duplicate explosions when several triggers fire in one frame, because Destroy
        // only completes at the end of the frame.
        if (doOnce == 0)
        {

            // The explosion always spawns upright, whatever the shell's heading.
            Instantiate(Explosion, transform.position, Quaternion.identity);

            doOnce++;
            Destroy(gameObject); // otherwise it will keep hitting the trigger at this frame and that will result in an extra explosions.
        }
    }



    // Use this for initialization
    void Start ()
    {

        // Removes the shell after 10 seconds even if it never hits anything.
        Destroy(gameObject, 10);

    }


    void FixedUpdate()
    {
        Vector2 v = GetComponent<Rigidbody2D>().velocity;
        // At zero velocity Atan2 would reset the angle to 0, so the rotation is only updated while
        // the shell moves.
        if (v != Vector2.zero)
        {
            float angle = Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        }

    }

}
