/*
 * Tracks player two's tank hit points on the HealthPlayerTwo bar and the HPTextP2 label, and
 * destroys the tank at zero. Start finds that UI and schedules DelayStart one second later, which
 * loads hp and max from PlayerControlP2. Every Update first calls changeHealth, which computes the
 * bar fraction and, in multiplayer, sends a red health update whenever hp changed. A shield set by
 * other code turns off five seconds after Update first sees it.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class HealthScriptP2 : MonoBehaviour
{
    public float hp;
    public float maxHealth;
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
    private float _shieldcooldown;
    private bool shieldStart = false;
    /// <summary>
    /// Last hp sent online. It is compared with hp so that only changes are sent.
    /// </summary>
    private float checkHealth;


    // Use this for initialization
    void Start()
    {
        healthBar = GameObject.Find("HealthPlayerTwo").GetComponent<Image>();
        hpText = GameObject.Find("HPTextP2").GetComponent<Text>();
        Invoke("DelayStart", 1f);
        // Nothing is sent online until hp changes from here.
        checkHealth = hp;
        shieldImage.GetComponent<Collider2D>().enabled = false;
      
    }

    void DelayStart()
    {
        // checkHealth is reset together with hp, so the loaded start value is not sent as a
        // change.
        hp = PlayerControlP2.Instance.playerTwoHealth;
        maxHealth = PlayerControlP2.Instance.playerTwoHealth;
        checkHealth = PlayerControlP2.Instance.playerTwoHealth;
    }

    // Update is called once per frame
    void Update()
    {
        changeHealth();
        healthBar.fillAmount = tmpHealth;
        if (hp >= 0)
        {
            // Whole-number display, e.g. 12.4 shows as 12. Negative hp is shown as 0 by the else
            // branch.
            hpText.text = hp.ToString("0");
        }
        else
        {
            hpText.text = "" + 0;
        }
        // Outside campaign, player one is recorded as the winner through PlayerControl, player two
        // is marked dead, and the game is flagged over. In campaign, no flags are set here; the
        // tank only explodes and is destroyed.
        if (hp <= 0)
        {
            Instantiate(tankExplosion, transform.position, transform.rotation);
            Instantiate(player, transform.position, transform.rotation);
            tmpHealth = 0;
            changeHealth();
            if (!TurnControl.Instance.campaign)
            {
                PlayerControl.Instance.winner = 1;
                PlayerControlP2.Instance.alive = false;
                TurnControl.Instance.gameOver = true;
                TurnControl.Instance.playerTwoAlive = false;
            }
            Destroy(gameObject);
        }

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


        // The deadline is five seconds after the first frame the shield is seen on. It is set
        // before the expiry check in the same frame, so a new activation is not cancelled at once.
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
 
    }

    void changeHealth()
    {
        // Any multiplayer instance sends, with no check on TurnControl.playerNumber. For example,
        // hp falling from 80 to 65 sends 65 once, and nothing more is sent until hp changes again.
        if (TurnControl.Instance.multiplayer == true)
        {
            tmpHealth = hp / maxHealth;
            if(checkHealth != hp)
            {
                MultiplayerController.Instance.SendRedHealthUpdate(hp);
                checkHealth = hp;
            }
        }
        else
        {
            tmpHealth = hp / maxHealth;
        }
    }
}
