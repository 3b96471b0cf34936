/*
 * Moves the final boss to keep Player One within a distance band while the boss is on screen and
 * the player is not in stealth. If farther than 8 units it pushes one way along its right axis; if
 * closer than 6 it pushes the other way; between 6 and 8 no force is applied. When finalBossState
 * reaches 3, it spawns explosion and death effects and destroys itself.
 */
using UnityEngine;

public class FinalBossScript : MonoBehaviour
{
    /// <summary>
    /// Static handle to the first boss that starts. A later instance leaves it pointing at the
    /// first one.
    /// </summary>
    public static FinalBossScript Instance;
    private bool fireable;
    private bool visible;
    private Rigidbody2D rb2d;
    private GameObject target;
    private float targetDistance;
    public GameObject finalBossDeath;
    public GameObject tankExplosion;
    public int finalBossState;
    public bool finalBossC1;
    public bool finalBossC2;
    public bool finalBossC3;

    // Use this for initialization
    void Start()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        rb2d = GetComponent<Rigidbody2D>();
        target = GameObject.FindGameObjectWithTag("Player One");
    }
    void OnBecameVisible()
    {
        fireable = true;
    }
    void OnBecameInvisible()
    {
        fireable = false;
    }
    // Update is called once per frame
    void Update()
    {
        if (target != null)
        {
            bool stealth = target.GetComponent<HealthScript>().stealth;
            if (stealth == true)
            {
                visible = false;
            }
            else
            {
                visible = true;
            }
            if (visible == true)
            {
                if (fireable == true)
                {
                    targetDistance = Vector2.Distance(target.transform.position, this.transform.position);
                    if (targetDistance > 8f)
                    {
                        // Negative right-axis force moves the boss toward the player at ranges
                        // above 8 units; the 5500 force is applied every frame while the condition
                        // holds.
                        rb2d.AddForce(this.transform.right * -5500f);
                    }
                    if (targetDistance < 8 && targetDistance < 6f)
                    {
                        rb2d.AddForce(this.transform.right * 5500f);
                    }
                }
            }
        }
        // Checked even when no target exists, so setting the state to 3 elsewhere ends the boss
        // regardless of the player.
        if (finalBossState == 3)
        {
            Instantiate(tankExplosion, this.transform.position, this.transform.rotation);
            Instantiate(finalBossDeath, this.transform.position, this.transform.rotation);
            Destroy(this.gameObject);
        }
    }
}
