/*
 * Drives a three-cannon boss. It fires when its renderer is on screen, the player isn't stealthed
 * and its cooldown has run out. Update works out one launch power for a fixed 30° elevation, then
 * fires a shell from each cannon half a second apart. It also fills a UI timer during the wait,
 * and when TurnControl's disruption flag is raised it restarts the full wait and clears the flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyBossCampaignAI : MonoBehaviour
{
    public GameObject cannonOne;
    public GameObject cannonTwo;
    public GameObject cannonThree;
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

    /// <summary>
    /// Set by Unity's visibility callbacks, which need a Renderer on this object; any camera, the
    /// editor scene view included, counts.
    /// </summary>
    bool fireable;
    bool visible;

    public float shootTime;

    float vol;
    public AudioSource sound;
    public AudioClip fxClip;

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

            // Used only in the power formula; the shells leave along each cannon's own right axis.
            angle = 30;

            if (visible == true)
            {
                //works out how far away enemy/player one is
                targetDistance = Vector2.Distance(target.transform.position, transform.position);

                if (fireable == true && Time.time > _nextShootTime && TurnControl.Instance.enemyDisrupted == false)
                {
                    // The expression gives the launch speed that reaches a point targetDistance
                    // away and by lower, scaled by rndm. With g 9.81, distance 10, by 0 and 30°:
                    // 490.5 / 5.77 ≈ 85, root 9.22, over cos 30° is 10.64, so an rndm of 10 gives
                    // about 106.
                    rndm = Random.Range(min, max);

                    //works out if player one tank (target) is higher/lower
                    float by = (transform.position.y - target.transform.position.y);

                    //angle player 2 (enemy) is using
                    float shootAngleDeg = angle;
                    float shootAngleRadin = (shootAngleDeg * Mathf.PI / 180f);
                    float gravity = Physics2D.gravity.magnitude;



                    //proper equation and formula for using angles and distance
                    power = (1f / Mathf.Cos(shootAngleRadin) * Mathf.Sqrt((0.5f * gravity * Mathf.Pow(targetDistance, 2)) / ((targetDistance * Mathf.Tan(shootAngleRadin) + by)))) * rndm;

                    // Any power up to 25, or a NaN or infinite one (a target too high for the
                    // angle), is replaced with 24, giving a minimum shot.
                    if (power <= 25f || float.IsNaN(power) || float.IsInfinity(power))
                    {
                        // NaN appears when targetDistance·tan 30° + by is negative; for example,
                        // distance 10 and by −6 give 5.77 − 6.
                        power = 24f;
                    }

                    Bullet = shell;

                    // Later cannons read power and Bullet when they fire, so a shootTime under 1 s
                    // lets the next volley change them first.
                    Invoke("CannonOneFire", 0.0f);
                    Invoke("CannonTwoFire", 0.5f);
                    Invoke("CannonThreeFire", 1f);
                    _nextShootTime = Time.time + shootTime;
                }
            }

            if (Time.time < _nextShootTime)
            {
                // Share of the wait already spent: with shootTime 4 and 1 s left, the fill is 1 −
                // 1/4 = 0.75.
                timeToShoot = 1f - (_nextShootTime - Time.time) / shootTime;
                time.fillAmount = timeToShoot;
            }

            //used for freeze bomb disrupt - Can alter time out
            if (TurnControl.Instance.enemyDisrupted == true)
            {
                // Runs after the fire check, which skips flagged frames. The flag is shared, so
                // the first enemy to update clears it for the rest.
                _nextShootTime = Time.time + shootTime;
                TurnControl.Instance.enemyDisrupted = false;
            }
        }
    }

    void CannonOneFire()
    {
        // Read again on each shot, so a changed volume setting applies to the next cannon.
        vol = PlayerPrefs.GetFloat("FXVol");
        sound.PlayOneShot(fxClip, vol);

        //Spawn bullet and add force to it
        GameObject bulltillary = Instantiate(Bullet, cannonOne.transform.position, cannonOne.transform.rotation) as GameObject;
        Rigidbody2D rb2d = bulltillary.GetComponent<Rigidbody2D>();
        rb2d.AddForce(cannonOne.transform.right * power, ForceMode2D.Impulse);
    }
    void CannonTwoFire()
    {
        vol = PlayerPrefs.GetFloat("FXVol");
        sound.PlayOneShot(fxClip, vol);

        //Spawn bullet and add force to it
        GameObject bulltillary = Instantiate(Bullet, cannonTwo.transform.position, cannonTwo.transform.rotation) as GameObject;
        Rigidbody2D rb2d = bulltillary.GetComponent<Rigidbody2D>();
        rb2d.AddForce(cannonTwo.transform.right * power, ForceMode2D.Impulse);
    }
    void CannonThreeFire()
    {
        vol = PlayerPrefs.GetFloat("FXVol");
        sound.PlayOneShot(fxClip, vol);

        //Spawn bullet and add force to it
        GameObject bulltillary = Instantiate(Bullet, cannonThree.transform.position, cannonThree.transform.rotation) as GameObject;
        Rigidbody2D rb2d = bulltillary.GetComponent<Rigidbody2D>();
        rb2d.AddForce(cannonThree.transform.right * power, ForceMode2D.Impulse);
    }
}
