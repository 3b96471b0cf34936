using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Enemy vehicle that fires a shell at the player tagged "Player One" whenever the player is
/// visible and within range, and shows its reload on an Image fill.
/// </summary>
public class APCCampaignAI : MonoBehaviour
{
    public GameObject Bullet_Emitter;
    public GameObject shell;
    public float angle;
    public float min;
    public float max;
    public AudioClip shootSound;
    public Image time;
    public float shootTime;
    public float range;
    
    private float rndm;

    private GameObject Bullet;

    private float power;
    private GameObject target;
    private float targetDistance;
    private float _nextShootTime;
    private float timeToShoot;
    private bool visible;

    // Use this for initialization
    private void Start()
    {
        target = GameObject.FindGameObjectWithTag("Player One");

        PlayerControl.Instance.alive = true;

    }

    // Update is called once per frame
    private void Update()
    {
        if (target != null)
        {
            // While stealth is set on the player, this enemy neither aims nor fires, but the
            // reload bar keeps updating.
            if (target.GetComponent<HealthScript>().stealth)
            {
                visible = false;
            }
            else
            {
                visible = true;
            }
            if (visible)
            {
                targetDistance = (Vector2.Distance(target.transform.position, transform.position));
                if (targetDistance <= range)

                {
                    // A shot needs the reload to be over and the enemy not disrupted. Disruption
                    // is checked inside the range test, so it blocks firing only while the player
                    // is visible and in range.
                    if (Time.time > _nextShootTime)
                        if (!TurnControl.Instance.enemyDisrupted)
                    {
                        rndm = Random.Range(min, max);
                        float heightDifference = transform.position.y - target.transform.position.y;
                        float gravity = Physics2D.gravity.magnitude;

                        // Launch speed needed to reach the target at a fixed angle: v = sqrt(g*d^2
                        // / (2*cos^2(a)*(d*tan(a)+h))), then scaled by a random factor in [min,
                        // max]. When d*tan(a)+h is zero or negative the result is infinite or NaN,
                        // and the floor check below takes it too.
                        power = (1/ Mathf.Cos(angle  * Mathf.Deg2Rad)) * (Mathf.Sqrt((0.5f * gravity * Mathf.Pow(targetDistance, 2)) / (targetDistance * Mathf.Tan(angle * Mathf.Deg2Rad) + heightDifference))) * rndm;

                            // Any computed power of 25 or less, or a NaN or infinite one, is
                            // replaced by 24, so short or close shots still leave the emitter with
                            // some force.
                            if (power <= 25f || float.IsNaN(power) || float.IsInfinity(power))
                            {
                                power = 24f;
                            }
                            Bullet = shell;
                            GameObject projectile = Instantiate(Bullet, Bullet_Emitter.transform.position, Bullet_Emitter.transform.rotation) as GameObject;
                            Rigidbody2D clone = projectile.GetComponent<Rigidbody2D>();
                            clone.AddForce(Bullet_Emitter.transform.right * power, ForceMode2D.Impulse);
                            _nextShootTime = Time.time + shootTime;
                        }
                    
                }
            }

            if (Time.time < _nextShootTime)
            {
                // The reload bar fills over a fixed 7 seconds, whatever shootTime is. With 3
                // seconds left it shows 1 - 3/7 = 0.57.
                timeToShoot = 1 - ((_nextShootTime - Time.time) / 7);
                time.fillAmount = timeToShoot;
            }

            // A disruption restarts the full reload and is consumed in the same frame, so each
            // flag set delays only one shot.
            if (TurnControl.Instance.enemyDisrupted)
            { 
                _nextShootTime = Time.time + shootTime;
                TurnControl.Instance.enemyDisrupted = false;
            }

        }
    }
}
