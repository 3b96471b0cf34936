/*
 * Settles the level once TurnControl reports game over, guarded by levelDone so it happens only
 * once. It shows earnings and a health bonus of half the player's hp, adds both to saved wealth,
 * and adds 50 to the campaign score. It then reports that score and saves. Example: hp 80 and
 * earnings 100 give a bonus of 40 and a total of 140.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class LevelStats : MonoBehaviour {

	public static LevelStats Instance;

	public Text earnings;
	public Text bonus;
	public Text total;
	public Text deathEarnings;

	public int levelEarnings;
	public int healthBonus;
	public GameObject player;
	private bool levelDone;
	private int currentScore;


	// Use this for initialization
	void Start () {
		// Keeps the first LevelStats as Instance; later ones leave it unchanged.
		if (Instance == null) {
			Instance = this;
		}
		levelDone = false;
	}

	// Update is called once per frame
	void Update () {
		if (TurnControl.Instance.gameOver) {
			LevelComplete ();
		}
	}

	void LevelComplete() {
		if (levelDone == false) {
			HealthScript health = player.GetComponent<HealthScript> ();
			healthBonus = Mathf.RoundToInt(health.hp / 2f);

			earnings.text = "$" + levelEarnings;
			deathEarnings.text = "$" + levelEarnings;
			bonus.text = "$" + healthBonus;

			int total1 = levelEarnings + healthBonus;
			total.text = "$" + total1;

			int currentMoney = GlobalControl.Instance.wealth;
			int newWealth = total1 + currentMoney;
			GlobalControl.Instance.wealth = newWealth;

			int currentScore = GlobalControl.Instance.campaignScore;
			GlobalControl.Instance.campaignScore = 50 + currentScore;
			int totalCampaignScore = 50 + currentScore;

			// Reports the new campaign total under the given leaderboard id; the callback ignores
			// success.
			Social.ReportScore(totalCampaignScore, "LEADERBOARD_ID_PLACEHOLDER", (bool success) => {
			});

			GameSave.SaveGame ();
			// Set last so that later frames, where gameOver stays true, skip the payout.
			levelDone = true;
		}
	}
}
