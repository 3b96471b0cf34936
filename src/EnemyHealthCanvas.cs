/*
 * Keeps this object upright in world space each frame, whatever its parent's rotation.
 */
using UnityEngine;

public class EnemyHealthCanvas : MonoBehaviour
{
    void Update()
    {
        transform.rotation = Quaternion.identity;
    }
}
