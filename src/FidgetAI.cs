/*
 * Drives a stationary campaign enemy that lobs shells at Player One. Each frame it checks that the
 * target is not in stealth and that this enemy is on screen, then fires once its cooldown has
 * expired. The shot power comes from a ballistic formula using the barrel angle, scaled by a
 * random factor. A fill image shows cooldown progress, and the shared TurnControl.enemyDisrupted
 * flag set by explosions restarts the cooldown.
 */
using UnityEngine;
using UnityEngine.UI;

public class FidgetAI : MonoBehaviour
{
    public GameObject Bullet_Emitter;
    private GameObject Bullet;
    public GameObject shell;
    private float power;
    private float rndm;
    private GameObject target;
    private float targetDistance;
    /// <summary>
    /// min and max bound the random multiplier applied to the computed power, so they widen or
    /// narrow the spread of shots around an exact hit.
    /// </summary>
    public float min;
    public float max;
    public AudioClip shootSound;
    private float _nextShootTime;
    public Image time;
    public float timeToShoot;
    private float angle;
    public GameObject barrel;
    private bool fireable;
    private bool visible;
    /// <summary>
    /// Seconds between shots; timeToShoot is overwritten each frame with the cooldown fraction
    /// rather than used as a setting.
    /// </summary>
    public float shootTime;
    private Rigidbody2D rb2d;

    // Use this for initialization
    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
        target = GameObject.FindGameObjectWithTag("Player One");
        // Marks the player as alive when this enemy spawns.
        PlayerControl.Instance.alive = true;
    }
    /// <summary>
    /// Renderer visibility callbacks gate firing, so the enemy shoots only while some camera
    /// renders it.
    /// </summary>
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
            // Converts the barrel's reported angle into the launch angle used in the formula,
            // measured from the opposite side (barrel 30 gives 150).
            angle = 180 - barrel.GetComponent<EnemyBarrelC>().angle;
            if (visible == true)
            {
                targetDistance = Vector2.Distance(target.transform.position, this.transform.position);
                if (fireable == true)
                {
                    if (Time.time > _nextShootTime)
                    {
                        // A pending disruption blocks the shot. The flag is cleared further down
                        // in the same frame, so the real penalty is the cooldown reset there.
                        if (TurnControl.Instance.enemyDisrupted == false)
                        {
                            rndm = Random.Range(min, max);
                            float dy = this.transform.position.y - target.transform.position.y;
                            float theta = angle * Mathf.Deg2Rad;
                            float g = Physics2D.gravity.magnitude;
                            // Launch speed for a projectile to cover a range at angle theta with
                            // height difference dy: (1/cos θ)·sqrt(g·x² / (2(x·tan θ + dy))),
                            // using the straight-line distance as x. Example: g 9.81, θ 45°, x 10,
                            // dy 0 gives sqrt(49.05)/0.707 ≈ 9.9, then it is multiplied by rndm.
                            power = ((1 / (Mathf.Cos(theta))) * Mathf.Sqrt((0.5f * g * Mathf.Pow(targetDistance, 2)) / ((targetDistance * Mathf.Tan(theta)) + dy))) * rndm;
                            // Results at or below 25, and NaN or infinite ones, are forced to 24.
                            if (power <= 25 || float.IsNaN(power) || float.IsInfinity(power))
                            {
                                power = 24;
                            }
                            Bullet = shell;
                            GameObject clone;
                            clone = Instantiate(Bullet, Bullet_Emitter.transform.position, Bullet_Emitter.transform.rotation);
                            Rigidbody2D shellBody = clone.GetComponent<Rigidbody2D>();
                            shellBody.AddForce(Bullet_Emitter.transform.right * power, ForceMode2D.Impulse);
                            // The integer overload is used, so recoil is -2, -1, 0 or 1 before
                            // scaling to a force on the enemy's own body.
                            float recoil = Random.Range(-2, 2);
                            rb2d.AddForce(transform.right * recoil * 25000);
                            _nextShootTime = Time.time + shootTime;
                        }
                    }
                }
            }

            if (Time.time < _nextShootTime)
            {
                // Cooldown fraction from 0 to 1. Example: shootTime 4 with 1 second left gives 1 -
                // 1/4 = 0.75 fill.
                timeToShoot = 1f - ((_nextShootTime - Time.time) / shootTime);
                time.fillAmount = timeToShoot;
            }
            // Consumes the shared flag, so whichever enemy updates first restarts its full
            // cooldown and clears the flag for all others.
            if (TurnControl.Instance.enemyDisrupted == true)
            {
                _nextShootTime = Time.time + shootTime;
                TurnControl.Instance.enemyDisrupted = false;
            }
        }
    }
}
