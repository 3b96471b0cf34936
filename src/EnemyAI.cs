using UnityEngine;

/// <summary>
/// Turn-based enemy that works out shot power toward the player and fires once per enemy turn, with
/// the weapon and power spread set by difficulty.
/// </summary>
public class EnemyAI : MonoBehaviour
{
    public GameObject Bullet_Emitter;
    GameObject Bullet;

    public GameObject shell;
    public GameObject ashell;
    public GameObject rocket;
    public GameObject napalm;
    public GameObject clusterBomb;
    public GameObject fireBall;
    public GameObject stickyGrenade;
    public GameObject freezeBomb;

    private bool turnOver = true;
    private bool turnStart = true;

    float control;
    public float power;
    public float a;

    public float rndm;
    float angle;

    bool fired;

    public GameObject target;
    public float targetDistance;

    int difficulty;
    float min;
    float max;

    public AudioClip shootSound;
    public bool alive;

    void Start()
    {
        //setting difficulty
        difficulty = GlobalControl.Instance.difficulty;

        target = GameObject.FindGameObjectWithTag("Player One");

        PlayerControl.Instance.alive = true;
    }

    void Update()
    {
        float playerAngle = TurnControl.Instance.enemyAngle;
        // The barrel angle is mirrored because the enemy faces the player from the other side;
        // 168.47 becomes 11.53 degrees.
        float shootAngle = 180 - playerAngle;

        alive = PlayerControl.Instance.alive;

        if (alive == true)
        {
            //Easy difficulty which uses shells to fire at enemy if player one is alive
            if (difficulty == 1)
            {
                // The spread multiplies the ideal launch speed, so 9.6 to 10 scales the computed
                // value by roughly that factor.
                min = 9.6f;
                max = 10f;

                rndm = Random.Range(min, max);

                //works out how far away enemy/player one is
                float bx = Vector2.Distance(target.transform.position, gameObject.transform.position);
                //works out if player one tank (target) is higher/lower
                float by = (gameObject.transform.position.y - target.transform.position.y);

                //angle player 2 (enemy) is using
                float shootAngleDeg = shootAngle;
                float shootAngleRadin = (shootAngleDeg * Mathf.PI / 180f);
                float gravity = Physics2D.gravity.magnitude;

                //equation and formula for using angles and distance
                power = (1f / Mathf.Cos(shootAngleRadin) * Mathf.Sqrt((0.5f * gravity * Mathf.Pow(bx, 2)) / ((bx * Mathf.Tan(shootAngleRadin) + by)))) * rndm;

                Bullet = shell;
            }
            //Medium difficulty which uses shell, advanced shell,napalm and rocket to fire at player one tank
            if (difficulty == 2)
            {
                // The int Random.Range excludes its upper bound, so this picks 1 to 4.
                int wIndex = Random.Range(1, 5);

                if (wIndex == 1)
                {
                    min = 9.6f;
                    max = 10f;

                    Bullet = shell;
                }

                if (wIndex == 2)
                {
                    min = 10f;
                    max = 10.4f;

                    Bullet = ashell;
                }

                if (wIndex == 3)
                {
                    min = 10.4f;
                    max = 10.8f;

                    Bullet = rocket;
                }

                if (wIndex == 4)
                {
                    min = 11.4f;
                    max = 11.6f;

                    Bullet = napalm;
                }

                // A single multiplier for each weapon allows for its different mass or drag.
                rndm = Random.Range(min, max);

                //works out how far away enemy/player one is
                float bx = Vector2.Distance(target.transform.position, gameObject.transform.position);
                //works out if player one tank (target) is higher/lower
                float by = (gameObject.transform.position.y - target.transform.position.y);

                //angle player 2 (enemy) is using
                float shootAngleDeg = shootAngle;
                float shootAngleRadin = (shootAngleDeg * Mathf.PI / 180f);
                float gravity = Physics2D.gravity.magnitude;
                //proper equation and formula for using angles and distance
                power = (1f / Mathf.Cos(shootAngleRadin) * Mathf.Sqrt((0.5f * gravity * Mathf.Pow(bx, 2)) / ((bx * Mathf.Tan(shootAngleRadin) + by)))) * rndm;
            }

            //Hard difficulty which uses ALL the weapons except charge shell
            if (difficulty == 3)
            {
                // Picks 1 to 8; rocket has two slots and napalm has two with different spreads, so
                // they come up more often.
                int wIndex = Random.Range(1, 9);

                if (wIndex == 1)
                {
                    min = 10.5f;
                    max = 10.6f;

                    Bullet = rocket;
                }

                if (wIndex == 2)
                {
                    min = 10.5f;
                    max = 10.6f;

                    Bullet = rocket;
                }

                if (wIndex == 3)
                {
                    min = 11.5f;
                    max = 11.6f;

                    Bullet = napalm;
                }

                if (wIndex == 4)                        //fireball
                {
                    min = 8.8f;
                    max = 8.9f;

                    Bullet = fireBall;
                }

                if(wIndex == 5)                         //clusterbomb
                {
                    min = 12.3f;
                    max = 12.4f;

                    Bullet = clusterBomb;
                }

                if (wIndex == 6)                        //sticky bomb
                {
                    min = 8.6f;
                    max = 8.7f;

                    Bullet = stickyGrenade;
                }

                if(wIndex == 7)                         //freeze bomb
                {
                    min = 11.5f;
                    // Min equals max, so this multiplier is fixed.
                    max = 11.5f;

                    Bullet = freezeBomb;
                }

                if (wIndex == 8)                        //napalm bomb
                {
                    min = 9.7f;
                    max = 9.7f;
                    Bullet = napalm;
                }

                rndm = Random.Range(min, max);

                //works out how far away enemy/player one is
                float bx = Vector2.Distance(target.transform.position, gameObject.transform.position);
                //works out if player one tank (target) is higher/lower
                float by = (gameObject.transform.position.y - target.transform.position.y);

                //angle player 2 (enemy) is using
                float shootAngleDeg = shootAngle;
                float shootAngleRadin = (shootAngleDeg * Mathf.PI / 180f);
                float gravity = Physics2D.gravity.magnitude;
                //proper equation and formula for using angles and distance
                power = (1f / Mathf.Cos(shootAngleRadin) * Mathf.Sqrt((0.5f * gravity * Mathf.Pow(bx, 2)) / ((bx * Mathf.Tan(shootAngleRadin) + by)))) * rndm;
            }

            // A target too high for the barrel's angle gives no finite speed; like the campaign
            // enemies, the computer then fires its minimum shot of 24.
            if (float.IsNaN(power) || float.IsInfinity(power))
            {
                power = 24f;
            }

            //Get state of play for if it is a player or enemy turn
            control = TurnControl.Instance.playerTurn;
            fired = TurnControl.Instance.playerTwoFired;

            //Start the enemy AI firing process IF it is the enemy turn, the turn has started and they haven't fired yet
            if (control == 2 && turnStart == true && fired == false)
            {
                // turnStart stays false until the shot lands, so only one delayed fire is
                // scheduled per turn.
                turnOver = false;

                //generate a random between 3 to 5 sec to fire, have enemy fire at end
                float fireDelay = Random.Range(3, 5);
                Invoke("FireOnClick", fireDelay);
                turnStart = false;
            }
        }

    }

    /// <summary>
    /// Called by Invoke by name. It checks the fired flag again in case the turn state changed
    /// during the delay.
    /// </summary>
    void FireOnClick()
    {
        SoundFXManager.instance.PlaySingle(shootSound);
        fired = TurnControl.Instance.playerTwoFired;

        if(turnOver == false && fired == false)
        {
            //Spawn bullet and add force to it
            GameObject bulltillary = Instantiate(Bullet, Bullet_Emitter.transform.position, Bullet_Emitter.transform.rotation) as GameObject;
            Rigidbody2D rb2d = bulltillary.GetComponent<Rigidbody2D>();
            // The weapon prefab must have a Rigidbody2D. The impulse is applied along the
            // emitter's local right.
            rb2d.AddForce(Bullet_Emitter.transform.right * power, ForceMode2D.Impulse); 

            turnStart = true;
            turnOver = true;
            TurnControl.Instance.playerTwoFired = true;
        }
    }
}
