/*
 * Drives a multiplayer shell whose behaviour is picked by the inspector flags, several of which
 * can be set together. A first trigger contact, or the end of the timer, spawns a pooled explosion
 * at exPos and reports it through MultiplayerController.CheckExPos. exPos is the point set by
 * SetExPosData for the current turn, not the shell's own position. Depending on the flags, the
 * same contact also spawns warheads, delayed explosion chains or a meteor shower. FixedUpdate
 * steers the shell, splits it, fires at the target or starts the timed finish. The counters c and
 * d keep the contact handling and TimedExplosion to one pass each.
 */
using DigitalRuby.Pooling;
using UnityEngine;
using UnityEngine.UI;

public class MPMissileScript : MonoBehaviour {

    /// <summary>
    /// Counts fireball collisions; FixedUpdate calls TimedExplosion once this reaches 4.
    /// </summary>
    private int hits;
    public bool timedExplosion;
    public bool multipleWarHeads;
    public bool tracking;
    public bool fireBall;
    public bool stickyGrenade;
    public bool lightning;
    public bool meteor;
    public bool mirv;
    public bool mgMissile;
    public bool cyclon;
    public bool roller;
    public bool signal;
    /// <summary>
    /// Warhead loop counter starting at 1, so the loop spawns warHeadCount warheads; it is never
    /// reset, so the loop runs only on the first trigger.
    /// </summary>
    private int b = 1;

    public float trackingDistance;
    public float timeToExplode;
    public GameObject signalPrefab;

    public string explosionKey;
    public GameObject warHeads;
    public GameObject gunExplosion;

  
    public float explosionOffsetX;
    public float explosionOffsetY;

    /// <summary>
    /// Every pooled explosion and every MIRV and meteor spawn is placed relative to this point;
    /// MeteorShower moves it upward as it works.
    /// </summary>
    private Vector3 exPos;
    private CanvasGroup messageScreen;
    private GameObject target;
    private Text messageText;

    public int warHeadCount;
    public float spread;
    public float height;
    /// <summary>
    /// The offset for the next warhead is x and y: Start sets them to the start offsets, and after
    /// the first warhead they become spread and height.
    /// </summary>
    private float x;
    private float y;
    /// <summary>
    /// One-shot guard shared by both contact handlers, so a collision that comes first also blocks
    /// the trigger handling.
    /// </summary>
    private int c;
    /// <summary>
    /// One-shot guard for TimedExplosion, which FixedUpdate may call on every step.
    /// </summary>
    private int d;
    public float startOffsetX;
    public float startOffsetY;
    /// <summary>
    /// Offsets that widen by 0.1 on each FireExplosion call.
    /// </summary>
    private float left, right;
    private float agl;
    private float _nextFireTime;

    /// <summary>
    /// The fireball and roller parts run on every collision; only the sticky part is limited by c.
    /// </summary>
    void OnCollisionEnter2D(Collision2D other)
    {
        if (fireBall) {
            GameObject cloneEx = SpawningPool.CreateFromCache(explosionKey);
            cloneEx.transform.position = exPos;
            hits++;

        }

        if (roller) {
            ground = true;

        }


        if (c == 0) {

            if (stickyGrenade) {
                // A sticky shell is pinned with a FixedJoint2D to the body it first touched, so it
                // rides along until its timer ends it.
                Rigidbody2D shell = GetComponent<Rigidbody2D>();
                         
                    shell.gameObject.AddComponent<FixedJoint2D>();
                   shell.GetComponent<FixedJoint2D>().connectedBody = other.rigidbody; 
            }
            c++;
        }

    }

    private SpriteRenderer shellSprite;

    /// <summary>
    /// A timed shell only increments c here; its explosion comes from the timer in FixedUpdate.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {

        if (c == 0)
        {
            if (!timedExplosion)
            {

                if (signal) {
                    Instantiate(signalPrefab, transform.position, Quaternion.identity);

                }

                    GameObject cloneEx = SpawningPool.CreateFromCache(explosionKey);

                cloneEx.transform.position = exPos;
                    MultiplayerController.Instance.CheckExPos(exPos.x, exPos.y, TurnControl.Instance.mpTurn);

                if (multipleWarHeads)
                {
                    // Each pass moves the shell before spawning, so positions accumulate: with
                    // startOffset (0,1), spread 0.5, height 0 and three warheads, they land at
                    // +(0,1), +(0.5,1) and +(1,1).
                    while (b <= warHeadCount) {
                        transform.position += new Vector3(x, y, 0);
  
                       Instantiate(warHeads, transform.position, Quaternion.Euler(0f, 0f, 90f));
                        b++;
                        x = spread;
                        y = height;

                    }

                }

                // Six calls 0.1 s apart, each widening the pair, give explosion pairs at ±0.1 up
                // to ±0.6 around exPos.
                if (lightning) {
                    Invoke("FireExplosion", 0.1f);
                    Invoke("FireExplosion", 0.2f);
                    Invoke("FireExplosion", 0.3f);
                    Invoke("FireExplosion", 0.4f);
                    Invoke("FireExplosion", 0.5f);
                    Invoke("FireExplosion", 0.6f);
                }

                if (cyclon) {
                    Invoke("CyclonExplosion", 0.1f);
                    Invoke("CyclonExplosion2", 0.2f);
                    Invoke("CyclonExplosion3", 0.3f);
                    Invoke("CyclonExplosion4", 0.4f);
                    Invoke("CyclonExplosion5", 0.5f);
                }

                if (meteor)
                {
                    MeteorShower();
                }

                // The shell is hidden and its collider switched off so it cannot trigger again. It
                // lives 0.7 s more so the Invoke calls, the last due at 0.6 s, still run.
                shellSprite = GetComponent<SpriteRenderer>();
                shellSprite.enabled = false;


                Collider2D col = GetComponent<Collider2D>();
                col.enabled = false;

                Destroy(gameObject, 0.7f);
            }



            c++;


        }

    }

    /// <summary>
    /// Accepts the point only for the current multiplayer turn and acknowledges it.
    /// </summary>
    public void SetExPosData(float x, float y, int turnID) {

        if (turnID == TurnControl.Instance.mpTurn) {

            exPos = new Vector3(x, y, 0);
            MultiplayerController.Instance.SendExPosReceived(TurnControl.Instance.mpTurn);
}


    }

    /// <summary>
    /// Picks the target by tag from playerNumber; the 10 s Destroy caps the shell's lifetime.
    /// </summary>
    void Start () {

        if (TurnControl.Instance.playerNumber == 2)
        {
            target = GameObject.FindGameObjectWithTag("Player Two");
        }
        else {
            target = GameObject.FindGameObjectWithTag("Player One");
        }

        ground = false;


        x = startOffsetX;
        y = startOffsetY;

        shellSprite = GetComponent<SpriteRenderer>();

        Destroy(gameObject, 10f);
    }

    private float distance;
    private bool ground;

    void FixedUpdate () {

        if (timedExplosion)
        {
            // Time.deltaTime inside FixedUpdate is the physics step. After the timer runs out,
            // TimedExplosion is called on every step, and d stops the repeats.
            if (timeToExplode > 0)
            {
                timeToExplode -= Time.deltaTime;
            }
            else {
                TimedExplosion();
            }

        }

        // Without a target, distance keeps its previous value.
        if (target != null)
        {
            distance = Vector2.Distance(target.transform.position, transform.position);
        }

        Vector2 v = GetComponent<Rigidbody2D>().velocity;

        // HOMING MISSILE

        if (tracking) {


            // Inside trackingDistance the shell is pointed at the target and pushed with an
            // impulse of 12 on every physics step.
            if (distance <= trackingDistance && target != null)
            {

                if (v != Vector2.zero)
                {
                    transform.right = target.transform.position - transform.position;
                    GetComponent<Rigidbody2D>().AddForce(transform.right * 12, ForceMode2D.Impulse); //Fires the missile where it's pointing
                    agl = transform.rotation.z;
                }
            }
            else
            {
                if (v != Vector2.zero)
                {
                    agl = Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg;
                    transform.rotation = Quaternion.AngleAxis(agl, Vector3.forward);

                }
            }
        }

       


        else if (mirv && distance <= 5) {

            // Within 5 units the MIRV explodes at exPos, jumps there and splits into five
            // warheads.
            if (v != Vector2.zero)
            {

                GameObject cloneEx = SpawningPool.CreateFromCache(explosionKey);

                cloneEx.transform.position = exPos;
                transform.position = exPos;

            transform.position += new Vector3(0,0, 0);
            transform.Rotate(0,0,0);
            // The moves and turns add up, so the warheads start at exPos x offsets 0, +0.3, −0.3,
            // +0.6 and −0.6. They are turned 0, +5, −5, +10 and −10 degrees, and each is pushed
            // with impulse 50 along its own heading.
            GameObject wH1 = Instantiate(warHeads, transform.position, transform.rotation) as GameObject;
            Rigidbody2D whRB1 = wH1.GetComponent<Rigidbody2D>(); 
            whRB1.AddForce(transform.right * 50, ForceMode2D.Impulse);
            transform.position += new Vector3(0.3f,0, 0);
            transform.Rotate(0,0,5);
            GameObject wH2 = Instantiate(warHeads, transform.position, transform.rotation) as GameObject;
            Rigidbody2D whRB2 = wH2.GetComponent<Rigidbody2D>(); 
            whRB2.AddForce(transform.right * 50, ForceMode2D.Impulse);
            transform.position += new Vector3(-0.6f,-0, 0);
            transform.Rotate(0,0,-10);
           GameObject wH3 = Instantiate(warHeads, transform.position, transform.rotation) as GameObject;
            Rigidbody2D whRB3 = wH3.GetComponent<Rigidbody2D>(); 
            whRB3.AddForce(transform.right * 50, ForceMode2D.Impulse);
            transform.position += new Vector3(0.9f,0, 0);
            transform.Rotate(0,0,15);
            GameObject wH4 = Instantiate(warHeads, transform.position, transform.rotation) as GameObject;
            Rigidbody2D whRB4 = wH4.GetComponent<Rigidbody2D>(); 
            whRB4.AddForce(transform.right * 50, ForceMode2D.Impulse);
            transform.position += new Vector3(-1.2f,-0, 0);
            transform.Rotate(0,0,-20);
            GameObject wH5 = Instantiate(warHeads, transform.position, transform.rotation) as GameObject;
            Rigidbody2D whRB5 = wH5.GetComponent<Rigidbody2D>(); 
            whRB5.AddForce(transform.right * 50, ForceMode2D.Impulse);

            MultiplayerController.Instance.CheckExPos(exPos.x, exPos.y, TurnControl.Instance.mpTurn);
            //exes this missel


            Destroy(gameObject);

            }
       


        }

        else if (distance <= 5 && distance >= 1 && mgMissile && target != null) {


            // Between 1 and 5 units the shell keeps facing the target.
            transform.right = target.transform.position - transform.position;

            // Spawns gunExplosion on the target at most once per 0.04 s of game time.
            if (Time.time > _nextFireTime) {

                Instantiate(gunExplosion, target.transform.position, transform.rotation); 
                _nextFireTime = Time.time + .04f;  
                }

        }
    
        
        else
        {
            if (v != Vector2.zero)
            {
                //rotates shell to point in the direction of travel
                agl = Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg;
                transform.rotation = Quaternion.AngleAxis(agl, Vector3.forward);

            }

        }

        // Once grounded, a roller is pushed with force 100 along its facing on every step.
        if (roller && ground) {

            GetComponent<Rigidbody2D>().AddForce(transform.right * 100);


        }

        // A roller ends itself within 0.5 units of the target.
        if (roller && distance <= .5f) {

            TimedExplosion();


        }

        if (hits >= 4) {

            TimedExplosion();
        }

	}

    /// <summary>
    /// Shared finish for the timer, the roller and the fireball. Like the trigger path, it hides
    /// the shell and removes it after 0.7 s.
    /// </summary>
    private void TimedExplosion()
    {
        if (d == 0) {
            GameObject cloneEx = SpawningPool.CreateFromCache(explosionKey);

            cloneEx.transform.position = exPos;
            MultiplayerController.Instance.CheckExPos(exPos.x, exPos.y, TurnControl.Instance.mpTurn);
            shellSprite = GetComponent<SpriteRenderer>();
            shellSprite.enabled = false;

            Collider2D col = GetComponent<Collider2D>();
            col.enabled = false;

            Destroy(gameObject, 0.7f);
            d++;
        }

    }

    /// <summary>
    /// First call: left −0.1 and right 0.1; sixth call: −0.6 and 0.6. Each call spawns one
    /// explosion on each side of exPos.
    /// </summary>
    private void FireExplosion() {

        left = left - 0.1f;
        right = right + 0.1f;

        Vector3 posRight = exPos + new Vector3 (right, 0,0);

        GameObject cloneExRight = SpawningPool.CreateFromCache(explosionKey);

        cloneExRight.transform.position = posRight;

        Vector3 posLeft = exPos + new Vector3(left, 0, 0);

        GameObject cloneExLeft = SpawningPool.CreateFromCache(explosionKey);

        cloneExLeft.transform.position = posLeft;


    }

    private void MeteorShower() {
        // The warheads are spawned upright.
        transform.rotation = Quaternion.identity;
        // Each step advances exPos upward in a zigzag, from exPos+(−1,5) and climbing about 1 per
        // step, and a warhead is instantiated at each advanced exPos.
        exPos += new Vector3 (-1, 5, 0);
        
        // After the ten spawns, exPos ends (0.5, 13.5) from where it began. Lightning or cyclon
        // explosions still pending read that moved point.
        Instantiate(warHeads, exPos, transform.rotation);
        exPos += new Vector3 (2, .9f, 0);
        Instantiate(warHeads, exPos, transform.rotation);
        exPos += new Vector3 (-1.1f, 1.1f, 0);
        Instantiate(warHeads, exPos, transform.rotation);
        exPos += new Vector3 (1f, .8f, 0);
        Instantiate(warHeads, exPos, transform.rotation);
        exPos += new Vector3 (-1.5f, 1.1f, 0);
        Instantiate(warHeads, exPos, transform.rotation);
        exPos += new Vector3 (1.2f, 1f, 0);
        Instantiate(warHeads, exPos, transform.rotation);
        exPos += new Vector3 (-1.6f, .8f, 0);
        Instantiate(warHeads, exPos, transform.rotation);
        exPos += new Vector3 (-.6f, 1.1f, 0);
        Instantiate(warHeads, exPos, transform.rotation);
        exPos += new Vector3 (.9f, .8f, 0);
        Instantiate(warHeads, exPos, transform.rotation);
        exPos += new Vector3 (1.2f, .9f, 0);
        Instantiate(warHeads, exPos, transform.rotation);

    }

    /// <summary>
    /// Together, the five Cyclon calls place explosions at (−0.2,0.2), (0.4,−0.4), (−0.6,0),
    /// (0.4,0.4) and (−0.2,0) from exPos.
    /// </summary>
    private void CyclonExplosion() {

        Vector3 explOne = exPos + new Vector3 (-.2f, .2f, 0);

        GameObject cloneExl = SpawningPool.CreateFromCache(explosionKey);

        cloneExl.transform.position = explOne;
    }

    private void CyclonExplosion2()
    {

        Vector3 expTwo = exPos + new Vector3 (.4f, -.4f, 0);

        GameObject cloneExl = SpawningPool.CreateFromCache(explosionKey);

        cloneExl.transform.position = expTwo;
    }

    private void CyclonExplosion3()
    {

        Vector3 expThree = exPos + new Vector3 (-.6f, 0, 0);

        GameObject cloneExl = SpawningPool.CreateFromCache(explosionKey);

        cloneExl.transform.position = expThree;
    }

    private void CyclonExplosion4()
    {

        Vector3 expFour = exPos + new Vector3 (.4f, .4f, 0);

        GameObject cloneExl = SpawningPool.CreateFromCache(explosionKey);

        cloneExl.transform.position = expFour;
    }

    private void CyclonExplosion5()
    {

        Vector3 expFive = exPos + new Vector3 (-.2f, 0, 0);

        GameObject cloneExl = SpawningPool.CreateFromCache(explosionKey);

        cloneExl.transform.position = expFive;
    }

}
