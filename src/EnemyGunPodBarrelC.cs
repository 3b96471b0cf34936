/*
 * Turns the barrel each frame so its right axis points at the player raised half a unit; it stops
 * once the player object is destroyed.
 */
using UnityEngine;

public class EnemyGunPodBarrelC : MonoBehaviour
{
    public GameObject barrel;
    GameObject target;

    Vector3 adjust;

    void Start()
    {
        target = GameObject.FindGameObjectWithTag("Player One");
        adjust = new Vector3(0f, 0.5f, 0f);
    }

    void Update()
    {
        if (target != null)
        {
            barrel.transform.right = (target.transform.position + adjust) - barrel.transform.position;
        }
    }
}
