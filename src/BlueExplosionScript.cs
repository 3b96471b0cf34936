/*
 * Applies one-off splash damage when the explosion object starts. It gathers colliders on the
 * Player layer within a 0.5 radius and subtracts 1 hp from the health component that matches each
 * hit's tag. It then plays the clip through SoundFXManager and removes the object one second
 * later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BlueExplosionScript : MonoBehaviour
{
    /// <summary>
    /// A flat amount taken from each target in range; it is not scaled by distance.
    /// </summary>
    private int closeDamage = 1;
    private float areaofEffect = .5f;

    public int damage;
    public AudioClip soundFX;

   
    // Start is called before the first frame update
    void Start()
    {
        DamageCheck();
        SoundFXManager.instance.PlaySingle(soundFX);
    }

    private void DamageCheck()
    {
        // 1 << layer index turns the layer number into a single-bit mask, so only colliders on the
        // Player layer are returned.
        Collider2D[] nearbyObjects = Physics2D.OverlapCircleAll(transform.position, areaofEffect, 1 << LayerMask.NameToLayer("Player"));
        foreach (Collider2D nearbyObject in nearbyObjects)
        {
            Rigidbody2D hit = nearbyObject.GetComponent<Rigidbody2D>();
            // Colliders without a Rigidbody2D, or with any other tag, are skipped.
            if (hit != null && hit.tag == "Player One" || hit != null && hit.tag == "Player Two" || hit != null && hit.tag == "Enemy")
            {
                if (hit.tag == "Player One")
                {
                    float distance = Vector2.Distance(hit.transform.position, transform.position);
                    HealthScript healthScript = hit.GetComponent<HealthScript>();
                    // The overlap test counts any part of a collider, but this measures to the
                    // body's centre. A body whose edge touches the circle but whose centre is 0.6
                    // away takes no damage.
                    if (distance <= areaofEffect)
                    {
                        healthScript.hp -= (closeDamage);
                    }

                }
                if (hit.tag == "Player Two")
                {
                    float distance = Vector2.Distance(hit.transform.position, transform.position);
                    HealthScriptP2 healthScript = hit.GetComponent<HealthScriptP2>();
                    if (distance <= areaofEffect)
                    {
                        healthScript.hp -= (closeDamage);
                    }

                }
                if (hit.tag == "Enemy")
                {
                    float distance = Vector2.Distance(hit.transform.position, transform.position);
                    HealthEnemyScript healthScript = hit.GetComponent<HealthEnemyScript>();
                    if (distance <= areaofEffect)
                    {
                        healthScript.hp -= (closeDamage);
                    }

                }
                
            }
        }
        // The one-second delay keeps the object alive after the damage pass.
        Destroy(gameObject, 1);
    }

}
