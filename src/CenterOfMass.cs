/*
 * At startup, replaces the attached Rigidbody2D's center of mass with com.
 */
using UnityEngine;


public class CenterOfMass : MonoBehaviour {

    public Vector2 com;
    public Rigidbody2D rb;

    void Start ()
    {
        rb = GetComponent<Rigidbody2D>();

        rb.centerOfMass = com;
        
    }

}
