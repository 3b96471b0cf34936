/*
 * Removes the whole GameObject, not just this component, when DestroyGameObject runs.
 */
using UnityEngine;

public class DestroyExplosion : MonoBehaviour
{
    void DestroyGameObject()
    {
        Destroy(this.gameObject);
    }
}
