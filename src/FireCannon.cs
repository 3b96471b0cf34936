/*
 * Fires Player One's cannon when the "FireButton" is clicked. It picks the projectile from the
 * weapon chosen in PlayerControl, spends one unit of ammo from the campaign inventory or the match
 * inventory, and falls back to the basic Shell when ammo or the prefab is missing. It then
 * launches the shell along the emitter with the power slider's value and records the shot on
 * TurnControl. Rain of Fire adds five delayed extra shells, each rotated further, and then
 * restores the emitter's rotation. In multiplayer it also notifies the MP turn controller.
 */
using UnityEngine.UI;
using UnityEngine;

public class FireCannon : MonoBehaviour
{
    public GameObject Bullet_Emitter;
    private GameObject selectedWeapon;
    public GameObject Shell;
    private Image weaponImage;
    public Sprite shellSprite;
    public string weaponName;
    public int weaponId;
    private int weaponAmount;
    public Text wpnAmountText;
    public GameObject launchSmoke;
    public AudioClip shootSound;
    private GameObject Bullet;
    /// <summary>
    /// Emitter rotation saved before a Rain of Fire volley so ResetBulletEmitter can undo the
    /// 10-degree steps.
    /// </summary>
    private Quaternion Temp_Bullet_Emitter;
    private Slider powerSlider;
    private Button btn;

    void Start()
    {
        btn = GameObject.Find("FireButton").GetComponent<Button>();
        // The listener is added once on Start; the named UI objects must exist in the scene or the
        // Find calls return null.
        btn.onClick.AddListener(FireOnClick);
        wpnAmountText = GameObject.Find("WeaponAmount").GetComponent<Text>();
        weaponImage = GameObject.Find("CurrentWeapon").GetComponent<Image>();
        weaponName = "01-Basic Shell";
        powerSlider = GameObject.Find("PowerSlider").GetComponent<Slider>();
    }

    private void FireOnClick()
    {
        weaponName = PlayerControl.Instance.weaponName;
        weaponId = PlayerControl.Instance.weaponId;
        SoundFXManager.instance.PlaySingle(shootSound);
        selectedWeapon = Resources.Load<GameObject>("Prefab/Weapons/" + weaponName);
        if (TurnControl.Instance.campaign == true)
        {
            // Indexing throws KeyNotFoundException if the chosen weapon name is not in the
            // campaign inventory.
            weaponAmount = GlobalControl.Instance.weaponinv[weaponName];
            // Weapon id 1, or a name with no prefab under Resources, fires the basic Shell and
            // spends no ammo.
            if (weaponId == 1 || selectedWeapon == null)
            {
                Bullet = Shell;
                TurnControl.Instance.p1FiredWeapon = 1;
            }
            else if (weaponAmount != 0)
            {
                Bullet = selectedWeapon;
                TurnControl.Instance.p1FiredWeapon = weaponId;
                weaponAmount--;
                // The decremented count is written to both the persistent campaign inventory and
                // the match inventory so they stay in step.
                GlobalControl.Instance.weaponinv[weaponName] = weaponAmount;
                PlayerControl.Instance.weapon[weaponName] = weaponAmount;
                wpnAmountText.text = "" + weaponAmount;
                // When the last round is spent, the selection and the weapon icon revert to the
                // basic shell for the next shot.
                if (weaponAmount == 0 && weaponId != 0)
                {
                    PlayerControl.Instance.weaponId = 1;
                    weaponImage.sprite = shellSprite;
                    weaponName = "01-Basic Shell";
                }
            }
            else
            {
                Bullet = Shell;
                TurnControl.Instance.p1FiredWeapon = 1;
                PlayerControl.Instance.weaponId = 1;
                weaponImage.sprite = shellSprite;
                weaponName = "01-Basic Shell";
            }
        }
        else
        {
            weaponAmount = PlayerControl.Instance.weapon[weaponName];
            // Outside campaign the weapon id reported to TurnControl comes from the WeaponItem
            // asset of the same name, not from PlayerControl.
            WeaponItem checker = Resources.Load<WeaponItem>("Prefab/Weapons/" + weaponName);
            if (weaponId == 1 || selectedWeapon == null)
            {
                Bullet = Shell;
                TurnControl.Instance.p1FiredWeapon = 1;
            }
            else if (weaponAmount != 0)
            {
                Bullet = selectedWeapon;
                weaponId = checker.id;
                TurnControl.Instance.p1FiredWeapon = weaponId;
                weaponAmount--;
                PlayerControl.Instance.weapon[weaponName] = weaponAmount;
                wpnAmountText.text = "" + weaponAmount;
                if (weaponAmount == 0 && weaponId != 1)
                {
                    PlayerControl.Instance.weaponId = 1;
                    weaponImage.sprite = shellSprite;
                    weaponName = "01-Basic Shell";
                }
            }
            else
            {
                Bullet = Shell;
                TurnControl.Instance.p1FiredWeapon = 1;
                PlayerControl.Instance.weaponId = 1;
                weaponImage.sprite = shellSprite;
                weaponName = "01-Basic Shell";
            }
        }
        // Smoke is turned from the emitter's z angle so it trails behind the muzzle.
        Quaternion quat = Quaternion.Euler(Bullet_Emitter.transform.eulerAngles.z + 180, -90, 90);
        Instantiate(launchSmoke, Bullet_Emitter.transform.position, quat);
        Temp_Bullet_Emitter = Bullet_Emitter.transform.rotation;
        GameObject clone;
        clone = Instantiate(Bullet, Bullet_Emitter.transform.position, Bullet_Emitter.transform.rotation);
        // Compares the prefab's asset name. The five timed calls add shells 0.1 seconds apart,
        // each 10 degrees further counter-clockwise. Example: emitter at 30° gives extra shells at
        // 40, 50, 60, 70 and 80.
        if (Bullet.name == "05-RainOfFireShell")
        {
            Invoke("RainFiring", 0.1f);
            Invoke("RainFiring", 0.2f);
            Invoke("RainFiring", 0.3f);
            Invoke("RainFiring", 0.4f);
            Invoke("RainFiring", 0.5f);
            Invoke("ResetBulletEmitter", 0.5f);
        }

        Rigidbody2D rb2d = clone.GetComponent<Rigidbody2D>();
        rb2d.AddForce(Bullet_Emitter.transform.right * powerSlider.value, ForceMode2D.Impulse);
        // Power and the flag let TurnControl see that Player One has fired and with what power.
        TurnControl.Instance.p1Power = powerSlider.value;
        TurnControl.Instance.playerOneFired = true;
        if (TurnControl.Instance.multiplayer)
        {
            GameObject playerTwoControl;
            playerTwoControl = GameObject.Find("TurnControl");
            playerTwoControl.GetComponent<PlayerTurnControlScriptMP>().PlayerOneFired();
        }
    }
    private void RainFiring()
    {
        // Rotation accumulates across calls, which is why ResetBulletEmitter restores the saved
        // value afterwards. Power is read from the slider when each extra shell fires.
        Bullet_Emitter.transform.rotation = Quaternion.AngleAxis(10f, Vector3.forward) * Bullet_Emitter.transform.rotation;
        GameObject clone;
        clone = Instantiate(Bullet, Bullet_Emitter.transform.position, Bullet_Emitter.transform.rotation);
        Rigidbody2D rb2d = clone.GetComponent<Rigidbody2D>();
        rb2d.AddForce(Bullet_Emitter.transform.right * powerSlider.value, ForceMode2D.Impulse);
    }
    private void ResetBulletEmitter()
    {
        Bullet_Emitter.transform.rotation = Temp_Bullet_Emitter;
    }
}
