/*
 * Fires player two's cannon when the "FireButtonP2" button is clicked. It reads the weapon chosen
 * in PlayerControlP2, fires either that prefab or the basic Shell, and takes one round from player
 * two's inventory. The projectile leaves Bullet_Emitter with an impulse equal to the power slider
 * value. The weapon, power and fired flag are written to TurnControl, and in multiplayer the
 * PlayerTurnControlScriptMP on the "TurnControl" object is told as well. The rain-of-fire shell
 * adds five delayed shots, each turning the emitter 10 degrees further, and then the rotation
 * saved before firing is restored.
 */
using UnityEngine;
using UnityEngine.UI;

public class FireCannonP2 : MonoBehaviour {

    public GameObject Bullet_Emitter;
    GameObject selectedWeapon;
    public GameObject Shell;
    Image weaponImage;
    public Sprite shellSprite;
    public string weaponName;
    public int weaponId;
    int weaponAmount;
    public Text wpnAmountText;
    public GameObject launchSmoke;
    public AudioClip shootSound;
    private GameObject Bullet;
    /// <summary>
    /// Emitter rotation captured just before a shot, so ResetBulletEmitter can undo the turns that
    /// RainFiring adds up.
    /// </summary>
    Quaternion Temp_Bullet_Emitter;
    private Slider powerSlider;

    Button btn;

    // Use this for initialization
    void Start()
    {
        // UI is wired by scene object names, so each named object must be present in the scene
        // when Start runs.
        btn = GameObject.Find("FireButtonP2").GetComponent<Button>();
        btn.onClick.AddListener(FireOnClick);
        wpnAmountText = GameObject.Find("WeaponAmountP2").GetComponent<Text>();
        weaponImage = GameObject.Find("CurrentWeaponP2").GetComponent<Image>();
        // Only a starting value, since FireOnClick reads the name from PlayerControlP2 on every
        // click.
        weaponName = "01-Basic Shell";
        powerSlider = GameObject.Find("PowerSliderP2").GetComponent<Slider>();
    }

    void FireOnClick()
    {
        weaponName = PlayerControlP2.Instance.weaponName;
        // The same Resources path is loaded twice: as a WeaponItem for its id, and as a GameObject
        // for what gets instantiated.
        WeaponItem weapon = Resources.Load<WeaponItem>("Prefab/Weapons/" + weaponName);
        weaponId = weapon.id;
        SoundFXManager.instance.PlaySingle(shootSound);
        selectedWeapon = Resources.Load<GameObject>("Prefab/Weapons/" + weaponName);
        // Player two's stock of the selected weapon, read from the inventory keyed by weapon name.
        weaponAmount = PlayerControlP2.Instance.weaponP2[weaponName];

        // Id 1 is the basic shell, which is fired without touching the inventory, and a missing
        // prefab falls back to it too.
        if (weaponId == 1 || selectedWeapon == null)
        {
            Bullet = Shell;
            TurnControl.Instance.p2FiredWeapon = 1;
        }
        else
        {
            // Spends one round and shows the new count; with 3 left, the weapon fires, 2 is stored
            // and the label reads "2".
            if (weaponAmount != 0)
            {
                Bullet = selectedWeapon;
                TurnControl.Instance.p2FiredWeapon = weaponId;
                weaponAmount--;
                PlayerControlP2.Instance.weaponP2[weaponName] = weaponAmount;
                wpnAmountText.text = "" + weaponAmount;

                // When the last round is spent, the selection goes back to id 1 and the shell
                // sprite; only this component's weaponName is reset, not
                // PlayerControlP2.weaponName.
                if (weaponAmount == 0 && weaponId != 1)
                {
                    PlayerControlP2.Instance.weaponId = 1;
                    weaponImage.sprite = shellSprite;
                    weaponName = "01-Basic Shell";
                }

            }
            else
            {
                // An empty stock fires the basic shell instead. This branch is also reached on a
                // later turn when PlayerControlP2.weaponName still names the spent weapon.
                Bullet = Shell;
                TurnControl.Instance.p2FiredWeapon = 1;
                PlayerControlP2.Instance.weaponId = 1;
                weaponImage.sprite = shellSprite;
                weaponName = "01-Basic Shell";
            }

            if (TurnControl.Instance.multiplayer)
            {
                TurnControl.Instance.playerTwoFired = true;
            }
        }

        // The smoke's x angle follows the emitter's z angle plus 180, with fixed y and z; an
        // emitter at 30 degrees gives Euler(210, -90, 90).
        Quaternion rot = Quaternion.Euler(Bullet_Emitter.transform.eulerAngles.z + 180, -90, 90);
        Instantiate(launchSmoke, Bullet_Emitter.transform.position, rot);
        Temp_Bullet_Emitter = Bullet_Emitter.transform.rotation;

        // The main shell always leaves at the aimed rotation, before any RainFiring turn is
        // applied.
        GameObject clone = Instantiate(Bullet, Bullet_Emitter.transform.position, Bullet_Emitter.transform.rotation) as GameObject;

        // Compared against the prefab fired, so a rain shell that just ran out still fires its
        // volley this turn.
        if (Bullet.name == "05-RainOfFireShell")
        {
            // Five extra shells at 0.1 to 0.5 seconds, each 10 degrees past the last, so the
            // volley fans out up to 50 degrees from the aim; the reset is queued for the same 0.5
            // second mark.
            Invoke("RainFiring", 0.1f);
            Invoke("RainFiring", 0.2f);
            Invoke("RainFiring", 0.3f);
            Invoke("RainFiring", 0.4f);
            Invoke("RainFiring", 0.5f);
            Invoke("ResetBulletEmitter", 0.5f);
        }

        Rigidbody2D rb = clone.GetComponent<Rigidbody2D>();
        // An impulse is an instant change of momentum along the emitter's local x axis, so for the
        // same slider value a heavier prefab flies slower.
        rb.AddForce(Bullet_Emitter.transform.right * powerSlider.value, ForceMode2D.Impulse);
        TurnControl.Instance.p2Power = powerSlider.value;
        TurnControl.Instance.playerTwoFired = true;

        if (TurnControl.Instance.multiplayer)
        {
            GameObject turnControl = GameObject.Find("TurnControl");
            PlayerTurnControlScriptMP tc = turnControl.GetComponent<PlayerTurnControlScriptMP>();
            tc.PlayerTwoFired();
        }
    }

    /// <summary>
    /// Each call turns the emitter from its current rotation, so the turns add up, and the slider
    /// is read again at that moment rather than at the click.
    /// </summary>
    void RainFiring()
    {
        // Turns about the z axis, in the plane of play.
        Bullet_Emitter.transform.rotation = Quaternion.AngleAxis(10, Vector3.forward) * Bullet_Emitter.transform.rotation;
        GameObject clone = Instantiate(Bullet, Bullet_Emitter.transform.position, Bullet_Emitter.transform.rotation) as GameObject;
        Rigidbody2D rb = clone.GetComponent<Rigidbody2D>();
        rb.AddForce(Bullet_Emitter.transform.right * powerSlider.value, ForceMode2D.Impulse);
    }

    void ResetBulletEmitter()
    {
        // Restores the rotation saved in FireOnClick, so the volley's accumulated turns don't
        // carry into the next aim.
        Bullet_Emitter.transform.rotation = Temp_Bullet_Emitter;
    }
}
