/*
 * Shows player two's hp on the HealthPlayerTwo bar and HPTextP2 label for a tank whose hp is set
 * from outside. Start reads hp and max from PlayerControlP2 right away. ChangeHealthP2 is where
 * new values arrive; it stores hp and the bar fraction. Update draws both, ends the match with
 * player one as winner at zero hp, and runs a five-second shield timer.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class HealthScriptP2MP : MonoBehaviour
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


    // Use this for initialization
    void Start()
    {
        healthBar = GameObject.Find("HealthPlayerTwo").GetComponent<Image>();
        hpText = GameObject.Find("HPTextP2").GetComponent<Text>();
        shieldImage.GetComponent<Collider2D>().enabled = false;
        // PlayerControlP2's player two health must already be set when this object starts, since
        // it is read here with no delay.
        hp = PlayerControlP2.Instance.playerTwoHealth;
        maxHealth = PlayerControlP2.Instance.playerTwoHealth;
        tmpHealth = PlayerControlP2.Instance.playerTwoHealth;  
    }

    // Update is called once per frame
    void Update()
    {
        // tmpHealth is not recomputed here; only ChangeHealthP2 updates the bar.
        healthBar.fillAmount = tmpHealth;
        if (hp >= 0)
        {
            hpText.text = hp.ToString("0");
        }
        else
        {
            hpText.text = "" + 0;
        }
        // At zero or below, the tank explodes, player one is recorded as the winner, player two is
        // marked dead, the game is flagged over, and the object is destroyed.
        if (hp <= 0)
        {
            Instantiate(tankExplosion, transform.position, transform.rotation);
            Instantiate(player, transform.position, transform.rotation);
            tmpHealth = 0;
            PlayerControl.Instance.winner = 1;
            PlayerControlP2.Instance.alive = false;
            TurnControl.Instance.gameOver = true;
            TurnControl.Instance.playerTwoAlive = false;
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


        // A shield first seen on at Time.time 20 turns off at 25. shieldStart keeps the deadline
        // fixed until then.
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

    /// <summary>
    /// Stores the hp it is given and its fraction of max, e.g. 30 of 120 gives 0.25. Values of zero
    /// or less trigger the death branch on the next Update.
    /// </summary>
    public void ChangeHealthP2(float senthp)
    {
        hp = senthp;
        tmpHealth = hp / maxHealth;

    }
}
