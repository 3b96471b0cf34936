/*
 * Tracks an enemy's health, shows it on a bar and handles its death in either campaign or
 * head-to-head play. In computer or multiplayer matches, Start binds to player two's health bar
 * and text and raises health for difficulties 2 and 3. Each frame the bar fill is hp divided by
 * maxHealth; in the campaign it is drawn on the overhead bar. When hp reaches 0 or less, a
 * campaign death may drop loot, end a boss level, advance the final boss and add coins and score.
 * A match death makes player one the winner and reports achievements.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SocialPlatforms;

public class HealthEnemyScript : MonoBehaviour {

	public float hp = 200.0f;
	public float maxHealth = 200.0f;
	private float tmpHealth;

	public GameObject player;
	public GameObject tankExplosion;
	public GameObject explosion;
	private Image winnerImage;
	public Sprite loseSprite;
	private Image healthBar;
	private Text healthText;

	public Image overHeadBar;
	public GameObject loot;
	public float min;
	public float max = 5f;
	private float rndm;
	public bool boss = false;
	public bool finalBoss = false;
	public bool finalBossDead = false;
	public int cannonNumber;
	public int coins;
	public int score;
	public Sprite deadImage;
	public bool tutorial = false;
	private int difficulty;
	// Use this for initialization
	void Start() {
		if (TurnControl.Instance.vsPC || TurnControl.Instance.multiplayer) {
			healthBar = GameObject.Find ("HealthPlayerTwo").GetComponent<Image> ();
			healthText = GameObject.Find ("HPTextP2").GetComponent<Text> ();
			difficulty = GlobalControl.Instance.difficulty;
			// Difficulty 1 or any other value keeps the inspector health; 2 gives 250 and 3 gives
			// 300.
			if (difficulty == 2) {
				hp = 250.0f;
				maxHealth = 250.0f;
			}
			if (difficulty == 3) {
				hp = 300.0f;
				maxHealth = 300.0f;
			}
		}
	}

	// Update is called once per frame
	void Update () {
		if (TurnControl.Instance.campaign) {
			changeHealth ();
			overHeadBar.fillAmount = tmpHealth;
		} else {	
			changeHealth ();
			healthBar.fillAmount = tmpHealth;
			healthText.text = hp.ToString ("0");
		}
		if (hp <= 0) {
			if (TurnControl.Instance.campaign) {
				Instantiate (explosion, transform.position, transform.rotation);
				tmpHealth = 0;
				changeHealth ();
				// Unity's float Random.Range includes both ends. With min 0 and max 5, a value of
				// 2 or less comes up about 40 percent of the time.
				rndm = UnityEngine.Random.Range (min, max);
				if ((rndm <= 2f) && !boss && !finalBoss && !tutorial) {
					Instantiate (loot, transform.position, transform.rotation);
				}
				if (boss) {
					Instantiate (tankExplosion, transform.position, transform.rotation);
					// Instantiates the assigned player prefab at the boss's position, then marks
					// the game as over.
					Instantiate(player, transform.position, transform.rotation);
					TurnControl.Instance.gameOver = true;
				}
				// FinalBossScript's state goes up by one for each destroyed object flagged
				// finalBoss, unless that object is also flagged finalBossDead.
				if (finalBoss && !finalBossDead) {
					FinalBossScript.Instance.finalBossState = FinalBossScript.Instance.finalBossState + 1;
				}
				if (!tutorial) {
					// Coins go into this level's earnings, while score is added straight to the
					// campaign score held by GlobalControl.
					int cLevel = LevelStats.Instance.levelEarnings;
					LevelStats.Instance.levelEarnings = coins + cLevel;
					int gScore = GlobalControl.Instance.campaignScore;
					GlobalControl.Instance.campaignScore = score + gScore;
				}
				// Destroy takes effect after the current frame, so the rest of this Update still
				// runs.
				Destroy (gameObject);
			} else {
				Instantiate (tankExplosion, transform.position, transform.rotation);
				Instantiate (player, transform.position, transform.rotation);
				tmpHealth = 0;
				changeHealth ();
				// In matches this object stands for player two, so its death makes player one the
				// winner.
				PlayerControl.Instance.winner = 1;
				TurnControl.Instance.playerTwoAlive = false;
				if (GlobalControl.Instance.difficulty == 1) {
					// The callback ignores whether the report succeeded. The quick-win report
					// below also requires the match to end by round 8.
					Social.ReportProgress ("ACHIEVEMENT_ID_WIN_EASY", 100.0f, (bool success) => {
					});
					if (TurnControl.Instance.vsPcRound <= 8) {
						Social.ReportProgress ("ACHIEVEMENT_ID_QUICK_WIN", 100.0f, (bool success) => {
						});
					}
				}
				if (GlobalControl.Instance.difficulty == 2) {
					Social.ReportProgress ("ACHIEVEMENT_ID_WIN_MEDIUM", 100.0f, (bool success) => {
					});
					if (TurnControl.Instance.vsPcRound <= 8) {
						Social.ReportProgress ("ACHIEVEMENT_ID_QUICK_WIN", 100.0f, (bool success) => {
						});
					}
				}
				if (GlobalControl.Instance.difficulty == 3) {
					Social.ReportProgress ("ACHIEVEMENT_ID_WIN_HARD", 100.0f, (bool success) => {
					});
					if (TurnControl.Instance.vsPcRound <= 8) {
						Social.ReportProgress ("ACHIEVEMENT_ID_QUICK_WIN", 100.0f, (bool success) => {
						});
					}
				}
				Destroy (gameObject);
			}
		}
	}

	void changeHealth() {
		tmpHealth = hp / maxHealth;
	}
}
