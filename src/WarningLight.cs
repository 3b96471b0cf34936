/*
 * Spins the assigned object about its z axis, one degree per frame.
 */
using UnityEngine;

public class WarningLight : MonoBehaviour
{
    public GameObject warningLight;
    private float angle;

    void Update()
    {
        angle = angle + 1;
        warningLight.transform.rotation = Quaternion.Euler(0, 0, angle);
        // Resetting after 359 keeps the angle between 0 and 359 instead of letting it grow without
        // bound.
        if ( angle == 359)
        {
            angle = 0;
        }
    }
}
