/*
 * Makes a campaign tank fire one shell at the player when it is on screen, the player isn't
 * stealthed, its cooldown is over and no disruption is pending. Its aim comes from the
 * EnemyBarrelC on the barrel object, and power is worked out with the boss's formula. fbDead halts
 * all of this, including the timer fill and disruption handling.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyCampaignAI : MonoBehaviour
{
    public GameObject Bullet_Emitter;
    GameObject Bullet;

    public GameObject shell;

    float power;

    float rndm;
    float angle;

    GameObject target;
    float targetDistance;

    public float min;
    public float max;

    public AudioClip shootSound;

    private float _nextShootTime;
    public Image time;
    public float timeToShoot;
    

    public GameObject barrel;
   

    bool fireable;
    bool visible;

    public float shootTime;

    public bool fbDead;

    void Start()
    {
        target = GameObject.FindGameObjectWithTag("Player One");
        PlayerControl.Instance.alive = true;
    }

    void OnBecameVisible()
    {
        fireable = true;
    }

    void OnBecameInvisible()
    {
        fireable = false;
    }

    void Update()
    {
        if(fbDead == false)
        {
            if (target != null)
            {
                bool isInvisible = target.GetComponent<HealthScript>().stealth;
                if (isInvisible == true)
                {
                    visible = false;
                }
                else
                {
                    visible = true;
                }

                // EnemyBarrelC angles run from 110° to 170°, pointing left; subtracting them from
                // 180 gives an elevation of 10° to 70°, so 150° becomes 30°.
                angle = 180 - barrel.GetComponent<EnemyBarrelC>().angle;

                if (visible == true)
                {
                    //works out how far away enemy/player one is
                    targetDistance = Vector2.Distance(target.transform.position, transform.position);

                    if (fireable == true && Time.time > _nextShootTime && TurnControl.Instance.enemyDisrupted == false)
                    {
                        // rndm scales the computed speed, and by is positive when the player is
                        // lower. Example: distance 10, by 0 and a barrel at 150° give a speed of
                        // about 10.64, so an rndm of 10 gives about 106.
                        rndm = Random.Range(min, max);

                        //works out if player one tank (target) is higher/lower
                        float by = (transform.position.y - target.transform.position.y);

                        //angle player 2 (enemy) is using
                        float shootAngleDeg = angle;
                        float shootAngleRadin = (shootAngleDeg * Mathf.PI / 180f);
                        float gravity = Physics2D.gravity.magnitude;

                        //proper equation and formula for using angles and distance
                        power = (1f / Mathf.Cos(shootAngleRadin) * Mathf.Sqrt((0.5f * gravity * Mathf.Pow(targetDistance, 2)) / ((targetDistance * Mathf.Tan(shootAngleRadin) + by)))) * rndm;

                        // Any power up to 25, or a NaN or infinite one, is raised to a minimum of 24.
                        if (power <= 25 || float.IsNaN(power) || float.IsInfinity(power))
                        {
                            // Values from 24 to 25 are pulled down to 24 as well, because the test
                            // is <= 25.
                            power = 24;
                        }

                        Bullet = shell;

                        //Spawn bullet and add force to it
                        GameObject bulltillary = Instantiate(Bullet, Bullet_Emitter.transform.position, Bullet_Emitter.transform.rotation) as GameObject;
                        Rigidbody2D rb2d = bulltillary.GetComponent<Rigidbody2D>();
                        rb2d.AddForce(Bullet_Emitter.transform.right * power, ForceMode2D.Impulse);

                        // The cooldown starts when the shell fires; until it ends, the timer image
                        // fills from 0 toward 1.
                        _nextShootTime = Time.time + shootTime;
                    }
                }

                if (Time.time < _nextShootTime)
                {
                    timeToShoot = 1f - (_nextShootTime - Time.time) / shootTime;
                    time.fillAmount = timeToShoot;
                }

                //used for freeze bomb disrupt - Can alter time out
                if (TurnControl.Instance.enemyDisrupted == true)
                {
                    // Only a flag seen this frame delays this tank; the first enemy to update
                    // clears the shared flag.
                    _nextShootTime = Time.time + shootTime;
                    TurnControl.Instance.enemyDisrupted = false;
                }
            }
        }
    }
}
