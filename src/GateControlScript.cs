/*
 * A one-shot trigger: any collider entering it spawns an explosion, sets control on the linked
 * drawbridge's DrawBridgeControl, and removes the trigger so it cannot fire again.
 */
using UnityEngine;

public class GateControlScript : MonoBehaviour {

    public GameObject mineExplosion;
    public GameObject drawBridge;

    void OnTriggerEnter2D(Collider2D otherCollider)
    {
        Instantiate(mineExplosion, transform.position, transform.rotation);
        drawBridge.GetComponent<DrawBridgeControl>().control = true;
        Destroy(gameObject);

    }
}
