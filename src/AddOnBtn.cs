/*
 * Runs one UI button for the add-on chosen in GlobalControl.Instance.attachment, where values 1 to
 * 5 pick shield, flare, guide, stealth or haste. Each frame Update sets the button's sprite, binds
 * the matching Activate method to its click, re-enables the button once the cooldown ends and
 * fills the cooldown image. Each Activate method disables the button, sets a cooldown deadline and
 * pushedbtn, then applies its effect. Shield and stealth set flags on the player's HealthScript,
 * and haste sets one on PlayerTurnControlScriptC. Flares are fired through delayed Invoke calls,
 * and laser guides are spawned from Update while a five-second window is open.
 */
using UnityEngine;
using UnityEngine.UI;

public class AddOnBtn : MonoBehaviour
{
    public Sprite btnShield;
    public Sprite btnFlare;
    public Sprite btnGuide;
    public Sprite btnStealth;
    public Sprite btnHaste;
    public Sprite btnInactive;
    public GameObject flareEmitter;
    public GameObject bulletEmitter;
    public GameObject flare;
    public GameObject laserGuide;
    public GameObject playerTurnControl;

    public Image coolDownTimer;

    private Button btn;

    /// <summary>
    /// Read once in Start. Any value outside 1 to 5 only shows the inactive sprite and binds no
    /// click handler.
    /// </summary>
    private int addon;

    private GameObject player;

    /// <summary>
    /// Set by each Activate method and cleared in Update when the button is re-enabled, so the
    /// button is re-enabled once per use.
    /// </summary>
    private bool pushedbtn;

    /// <summary>
    /// Time.time deadline after which the button may be pressed again.
    /// </summary>
    private float _btncooldown;
    private float coolDown;

    private Slider power;

    /// <summary>
    /// End of the guide window and the earliest time of the next guide pulse, both in Time.time.
    /// </summary>
    private float _laserTime;
    private float _laserPulse;
    private bool showLaser;


    // Use this for initialization
    private void Start()
    {
        btn = GetComponent<Button>();
        addon = GlobalControl.Instance.attachment;
        player = GameObject.FindGameObjectWithTag("Player One");
        // Found by name. Its current value is the impulse given to each laser guide.
        power = GameObject.Find("PowerSlider").GetComponent<Slider>();
    }
    // Update is called once per frame
    private void Update ()
    {
		if(addon == 1)
        {
            btn.GetComponent<Image>().sprite = btnShield;
            // Clearing the listeners first keeps the handler added each frame from stacking into
            // many calls per click.
            GetComponent<Button>().onClick.RemoveAllListeners();
            GetComponent<Button>().onClick.AddListener(() => { ActivateShield(); });
            if (pushedbtn && Time.time >= _btncooldown)
            {
                btn.GetComponent<Button>().interactable = true;
                pushedbtn = false;
            }
            if (Time.time < _btncooldown)
            {
                // The divisor equals the 45-second cooldown. With 15 s left, the fill is 1 - 15/45
                // ≈ 0.67. It updates only while time remains, so it keeps its last value
                // afterward.
                coolDown = 1 - ((_btncooldown - Time.time) / 45);
                coolDownTimer.fillAmount = coolDown;
            }
        }
        else if(addon == 2)
        {
            btn.GetComponent<Image>().sprite = btnFlare;
            GetComponent<Button>().onClick.RemoveAllListeners();
            GetComponent<Button>().onClick.AddListener(() => { ActivateFlares(); });
            if (pushedbtn && Time.time >= _btncooldown)
            {
                btn.GetComponent<Button>().interactable = true;
                pushedbtn = false;
            }
            if (Time.time < _btncooldown)
            {
                // The same fill rule, with this add-on's 30-second cooldown as the divisor. The
                // branches below use 25, 40 and 55.
                coolDown = 1 - ((_btncooldown - Time.time)/30);
                coolDownTimer.fillAmount = coolDown;
            }
        }
        else if (addon == 3)
        {
            btn.GetComponent<Image>().sprite = btnGuide;
            GetComponent<Button>().onClick.RemoveAllListeners();
            GetComponent<Button>().onClick.AddListener(() => { ActivateGuides(); });
            if (pushedbtn && Time.time >= _btncooldown)
            {
                btn.GetComponent<Button>().interactable = true;
                pushedbtn = false;
            }
            if (Time.time < _btncooldown)
            {
                coolDown = 1 - ((_btncooldown - Time.time) / 25);
                coolDownTimer.fillAmount = coolDown;
            }

        }
        else if (addon == 4)
        {
            btn.GetComponent<Image>().sprite = btnStealth;
            GetComponent<Button>().onClick.RemoveAllListeners();
            GetComponent<Button>().onClick.AddListener(() => { ActivateStealth(); });
            if (pushedbtn && Time.time >= _btncooldown)
            {
                btn.GetComponent<Button>().interactable = true;
                pushedbtn = false;
            }
            if (Time.time < _btncooldown)
            {
                coolDown = 1 - ((_btncooldown - Time.time) / 40);
                coolDownTimer.fillAmount = coolDown;
            }
        }
        else if (addon == 5)
        {
            btn.GetComponent<Image>().sprite = btnHaste;
            GetComponent<Button>().onClick.RemoveAllListeners();
            GetComponent<Button>().onClick.AddListener(() => { ActivateHaste(); });
            if (pushedbtn && Time.time >= _btncooldown)
            {
                btn.GetComponent<Button>().interactable = true;
                pushedbtn = false;
            }
            if (Time.time < _btncooldown)
            {
                coolDown = 1 - ((_btncooldown - Time.time) / 55);
                coolDownTimer.fillAmount = coolDown;
            }
        }
        else
        {
            btn.GetComponent<Image>().sprite = btnInactive;
        }


        // While the window is open, a guide spawns at most every 0.1 s from the bullet emitter's
        // pose, with the slider's power as its impulse.
        if (showLaser && Time.time < _laserTime && Time.time >= _laserPulse)
        {
            _laserPulse = Time.time + 0.1f;
            GameObject projectile = Instantiate(laserGuide, bulletEmitter.transform.position, bulletEmitter.transform.rotation) as GameObject;
            Rigidbody2D clone = projectile.GetComponent<Rigidbody2D>();
            clone.AddForce(bulletEmitter.transform.right * power.value, ForceMode2D.Impulse);
        }

        // Closes the window for good, so pulses stop even if _laserPulse is due.
        if (Time.time >= _laserTime)
        {
            showLaser = false;
        }
    }

    public void ActivateShield()
    {
        HealthScript pc = player.GetComponent<HealthScript>();
        pc.shield = true;
        btn.GetComponent<Button>().interactable = false;
        _btncooldown = Time.time + 45;
        pushedbtn = true;
    }


    public void ActivateFlares()
    {
        
        btn.GetComponent<Button>().interactable = false;
        _btncooldown = Time.time + 30;
        pushedbtn = true;
        // Ten flares at 0.05 s steps. Each FireFlare first turns the emitter by 10 degrees, so the
        // flares fan across 100 degrees in total.
        Invoke("FireFlare", 0.05f);
        Invoke("FireFlare", 0.1f);
        Invoke("FireFlare", 0.15f);
        Invoke("FireFlare", 0.2f);
        Invoke("FireFlare", 0.25f);
        Invoke("FireFlare", 0.3f);
        Invoke("FireFlare", 0.35f);
        Invoke("FireFlare", 0.4f);
        Invoke("FireFlare", 0.45f);
        Invoke("FireFlare", 0.5f);
        Invoke("ResetFlare", 0.55f);

    }

    private void FireFlare()
    {
        // Rotates about this object's up axis. The turn builds up over the ten calls until
        // ResetFlare undoes it.
        flareEmitter.transform.rotation = Quaternion.AngleAxis(10, transform.up) * flareEmitter.transform.rotation;
        GameObject fire = Instantiate(flare, flareEmitter.transform.position, flareEmitter.transform.rotation) as GameObject;
        Rigidbody2D fires = fire.GetComponent<Rigidbody2D>();
        fires.AddForce(flareEmitter.transform.up * 75, ForceMode2D.Impulse);
    }

    private void ResetFlare()
    {
        // At 0.55 s, after the tenth flare, this turns back by 10 × 10 = 100 degrees and restores
        // the emitter's starting rotation.
        flareEmitter.transform.rotation = Quaternion.AngleAxis(-100, transform.up) * flareEmitter.transform.rotation;
    }

    public void ActivateGuides()
    {
        // Loads the current weapon's prefab from Resources by name and copies its WeaponItem mass
        // onto laserGuide. Guides instantiated afterward carry that mass, so they fly with the
        // weapon's mass under the same impulse.
        GameObject WeaponIndicator = Resources.Load<GameObject>("Prefab/Weapons/" + PlayerControl.Instance.weaponName);
        float mass = WeaponIndicator.GetComponent<WeaponItem>().mass;
        laserGuide.GetComponent<Rigidbody2D>().mass = mass;
        btn.GetComponent<Button>().interactable = false;
        _btncooldown = Time.time + 25;
        pushedbtn = true;

        // Guides spawn from Update for five seconds from now.
        _laserTime = Time.time + 5;
        showLaser = true;
    }

    public void ActivateStealth()
    {
        HealthScript pc = player.GetComponent<HealthScript>();
        pc.stealth = true;
        btn.GetComponent<Button>().interactable = false;
        _btncooldown = Time.time + 40;
        pushedbtn = true;
    }

    public void ActivateHaste()
    {
        // The haste flag goes to the assigned turn-control object, not to the player found in
        // Start.
        PlayerTurnControlScriptC pc = playerTurnControl.GetComponent<PlayerTurnControlScriptC>();
        pc.haste = true;
        btn.GetComponent<Button>().interactable = false;
        _btncooldown = Time.time + 55;
        pushedbtn = true;
    }
}
