/*
 * Tracks player one's tank hit points, shows them as a health-bar fill and a whole-number label
 * each frame, and ends the match when they reach zero. Start finds the UI and schedules DelayStart
 * one second later, which loads starting and maximum hp from the campaign store or from
 * PlayerControl, depending on TurnControl's campaign flag. Each Update first runs changeHealth,
 * which turns hp into a 0 to 1 fraction and, for multiplayer player one, sends hp online whenever
 * it changed. Shield and stealth are timed boosts: once other code sets them true, they switch off
 * five seconds after Update first sees them.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class HealthScript : MonoBehaviour
{
    public float hp;
    public float maxHealth;
    /// <summary>
    /// Fraction hp / maxHealth that is copied to the bar's fillAmount, e.g. 30 of 120 gives 0.25.
    /// </summary>
    public float tmpHealth;
    public GameObject player;
    public GameObject tankExplosion;
    public Sprite loseSprite;
    public Image healthBar;
    public GameObject deathScreen;
    public GameObject shieldImage;
    public bool shield;
    public bool stealth;
    public Sprite stealthTank;
    private Image winnerImage;
    private Text hpText;
    /// <summary>
    /// Time.time at which the shield switches off; shieldStart keeps it from being reset while the
    /// shield is already running.
    /// </summary>
    private float _shieldcooldown;
    private bool shieldStart = false;
    private float _stealthcooldown;
    private bool stealthStart = false;
    private string tankColorName;
    /// <summary>
    /// Skin loaded from the TankColor preference; it is shown in campaign whenever stealth is off.
    /// </summary>
    private Sprite tankColor;
    /// <summary>
    /// Last hp value sent online; changeHealth compares hp with it so that only changes are sent.
    /// </summary>
    private float checkHealth;


    // Use this for initialization
    void Start()
    {
        healthBar = GameObject.Find("Health").GetComponent<Image>();
        hpText = GameObject.Find("HPText").GetComponent<Text>();
        // Until DelayStart runs a second later, hp and maxHealth keep the values set on the
        // component.
        Invoke ("DelayStart", 1f);
        // Nothing is sent online until hp changes from here.
        checkHealth = hp;
        shieldImage.GetComponent<Collider2D>().enabled = false;
        tankColorName = PlayerPrefs.GetString("TankColor");
        tankColor = Resources.Load<Sprite>("TankSkin/" + tankColorName);
    }

    void DelayStart()
    {
        // In campaign, hp and max both take the stored player hp, so the bar starts full.
        // Otherwise they come from PlayerControl, and checkHealth is reset as well so that the
        // loaded start value is not sent as a change.
        if (TurnControl.Instance.campaign == true)
        {
            float newHP = GlobalControl.Instance.playerHP;
            hp = newHP;
            maxHealth = newHP;
        }
        else
        {
            hp = PlayerControl.Instance.playerOneHealth;
            maxHealth = PlayerControl.Instance.playerOneHealth;
            checkHealth = PlayerControl.Instance.playerOneHealth;
        }

    }
    // Update is called once per frame
    void Update()
    {
        changeHealth();
        healthBar.fillAmount = tmpHealth;
        // Negative hp is shown as 0. ToString("0") rounds to a whole number, so 42.6 shows as 43.
        if (hp >= 0)
        {
            hpText.text = hp.ToString("0");
        }
        else
        {
            hpText.text = "" + 0;
        }
        // At zero or below, an explosion and the player prefab spawn at the tank's position and
        // rotation. Outside campaign, player two is recorded as the winner and the turn controller
        // is flagged game over. In campaign, the death screen's canvas group is made visible and
        // clickable instead.
        if (hp <= 0)
        {
            Instantiate(tankExplosion, transform.position, transform.rotation);
            Instantiate(player, transform.position, transform.rotation);
            tmpHealth = 0;
            changeHealth();
            if(!TurnControl.Instance.campaign)
            {
                PlayerControl.Instance.winner = 2;
                PlayerControl.Instance.alive = false;
                TurnControl.Instance.gameOver = true;
                TurnControl.Instance.playerOneAlive = false;
            }
            if(TurnControl.Instance.campaign)
            {
                TurnControl.Instance.gameOverDeath = true;
                deathScreen.GetComponent<CanvasGroup>().alpha = 1;
                deathScreen.GetComponent<CanvasGroup>().interactable  = true;
                deathScreen.GetComponent<CanvasGroup>().blocksRaycasts = true;
            }
            Destroy(gameObject);
        }

        // The shield's visibility and its collider follow the flag every frame: alpha 1 with the
        // collider on, or alpha 0 with it off.
        if (shield == true)
        {
            Color imageColourA = shieldImage.GetComponent<SpriteRenderer>().color;
            imageColourA.a = 1;
            shieldImage.GetComponent<SpriteRenderer>().color = imageColourA;
            shieldImage.GetComponent<Collider2D>().enabled = true;
        }
        else
        {
            Color imageColourA = shieldImage.GetComponent<SpriteRenderer>().color;
            imageColourA.a = 0;
            shieldImage.GetComponent<SpriteRenderer>().color = imageColourA;
            shieldImage.GetComponent<Collider2D>().enabled = false;
        }
        // The sprite is swapped only in campaign: the stealth sprite while stealth is on,
        // otherwise the saved skin.
        if(TurnControl.Instance.campaign)
        {
            if (stealth == true)
            {
                GetComponent<SpriteRenderer>().sprite = stealthTank;
            }
            else
            {
                GetComponent<SpriteRenderer>().sprite = tankColor;
            }
        }
        

        // On the first frame the shield is seen on, the deadline is set to now plus five seconds,
        // e.g. on at 12.0 and off at 17.0. Because this runs before the expiry check, a fresh
        // activation is not cancelled by an old deadline that has already passed.
        if (shield == true && shieldStart == false)
        {
            _shieldcooldown = Time.time + 5;
            shieldStart = true;
        }
        if (Time.time >= _shieldcooldown)
        {
            shield = false;
            shieldStart = false;
        }
        // Stealth uses the same five-second timer as the shield, with its own deadline and start
        // flag.
        if (stealth == true && stealthStart == false)
        {
            _stealthcooldown = Time.time + 5;
            stealthStart = true;
        }
        if (Time.time >= _stealthcooldown)
        {
            stealth = false;
            stealthStart = false;
        }
    }

    /// <summary>
    /// Only player one in multiplayer sends blue health updates. Every other case just recomputes
    /// the bar fraction.
    /// </summary>
    void changeHealth()
    {
        if (TurnControl.Instance.multiplayer == true && TurnControl.Instance.playerNumber == 1)
        {
            tmpHealth = hp / maxHealth;
            if (checkHealth != hp)
            {
                MultiplayerController.Instance.SendBlueHealthUpdate(hp);
                checkHealth = hp;
            }
        }
        else
        {
            tmpHealth = hp / maxHealth;
        }
    }
}
