/*
 * Moves the water object back and forth along x between the start and end markers, by speed units
 * each frame.
 */
using UnityEngine;

public class WaterScript : MonoBehaviour
{
    public float speed;
    public bool left = true, right;
    public GameObject waterEnd, waterStart, water;

    void Update()
    {
        if (water.transform.position.x >= waterEnd.transform.position.x)
        {
            left = false;
            right = true;
        }

        if (water.transform.position.x <= waterStart.transform.position.x)
        {
            left = true;
            right = false;
        }

        // left means moving toward +x and starts true, so the water heads for waterEnd first. For
        // example, with start 0, end 10 and speed 1, x climbs to 10, then falls back to 0, and
        // repeats.
        if (left == true)
        {
            water.transform.position = water.transform.position + new Vector3(speed, 0, 0);
        }

        if (right == true)
        {
            water.transform.position = water.transform.position - new Vector3(speed, 0, 0);
        }
    }
}
