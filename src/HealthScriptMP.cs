/*
 * Shows player one's hp on the shared health bar and label for a tank whose hp is set from outside
 * rather than changed here. Start reads hp and max from PlayerControl straight away.
 * ChangeHealthP1 is where new values arrive; it stores hp and the bar fraction. Update draws both,
 * ends the match with player two as winner at zero hp, and runs a five-second shield timer.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class HealthScriptMP : MonoBehaviour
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
        healthBar = GameObject.Find("Health").GetComponent<Image>();
        hpText = GameObject.Find("HPText").GetComponent<Text>();
        shieldImage.GetComponent<Collider2D>().enabled = false;
        // There is no delayed start here, so PlayerControl's player one health must already be set
        // when this object starts.
        hp = PlayerControl.Instance.playerOneHealth;
        maxHealth = PlayerControl.Instance.playerOneHealth;
        tmpHealth = PlayerControl.Instance.playerOneHealth;
    }

    // Update is called once per frame
    void Update()
    {
        // Update never recomputes tmpHealth, so the bar moves only when ChangeHealthP1 sets it.
        healthBar.fillAmount = tmpHealth;
        if (hp >= 0)
        {
            hpText.text = hp.ToString("0");
        }
        else
        {
            hpText.text = "" + 0;
        }
        // At zero or below, the tank explodes, player two is recorded as the winner, the game is
        // flagged over and this object is destroyed.
        if (hp <= 0)
        {
            Instantiate(tankExplosion, transform.position, transform.rotation);
            Instantiate(player, transform.position, transform.rotation);
            tmpHealth = 0;
            PlayerControl.Instance.winner = 2;
            PlayerControl.Instance.alive = false;
            TurnControl.Instance.gameOver = true;
            TurnControl.Instance.playerOneAlive = false;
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

        // The shield turns off five seconds after it is first seen on, e.g. set at 3.5 and cleared
        // at 8.5. shieldStart stops the deadline from being pushed back each frame.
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
    /// Takes an hp value from the caller and recomputes the fill, e.g. 45 with a max of 90 gives
    /// 0.5. A value of zero or less shows as 0 and triggers the death branch on the next Update.
    /// </summary>
    public void ChangeHealthP1(float senthp)
    {
        hp = senthp;
        tmpHealth = hp / maxHealth;

    }
}
