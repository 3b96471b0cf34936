/*
 * Player one's repair-kit button for matches against the computer. It heals up to 25 points per
 * kit and spends kits directly from PlayerControl's healthCrateInv. SetupHealthBtn must be called
 * first to find the Player One object, show the count and capture the health cap from
 * PlayerControl.playerOneHealth.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBtnVsPC : MonoBehaviour {

	Button btn;
	GameObject player;
	float maxHealth;
	float currentHealth;
	bool setupComplete;
	public Text invAmount;

	public Sprite btnActive;
	public Sprite btnInactive;

	public void SetupHealthBtn(){
		btn = GetComponent<Button>();
		player = GameObject.FindGameObjectWithTag ("Player One");
		invAmount.text = "" + PlayerControl.Instance.healthCrateInv;
		maxHealth = PlayerControl.Instance.playerOneHealth;
		setupComplete = true;
	}

	// Update is called once per frame
	void Update () {
		// Once setup has run, the sprite and interactable state follow the shared kit count on
		// every frame.
		if (setupComplete) {
			if (PlayerControl.Instance.healthCrateInv == 0) {
				btn.interactable = false;
				this.GetComponent<Image> ().sprite = btnInactive;
				invAmount.text = " ";
			}
			if (PlayerControl.Instance.healthCrateInv >= 1) {
				btn.interactable = true;
				this.GetComponent<Image> ().sprite = btnActive;
			}
		}
	}

	public void UseRepairKit(){
		currentHealth = player.GetComponent <HealthScript>().hp;
		// Half the campaign amount. With a cap of 200, hp under 175 gains 25, while hp 180 gains
		// the remaining 20.
		float possibleHeal = maxHealth - 25f ;
		if (setupComplete && (currentHealth < possibleHeal)) {
			HealthScript health = player.GetComponent<HealthScript> ();
			health.hp = health.hp + 25f;	
			PlayerControl.Instance.healthCrateInv -= 1;
			invAmount.text = "" + PlayerControl.Instance.healthCrateInv;
		} else if ((setupComplete) && (currentHealth < maxHealth)  && (currentHealth >= possibleHeal)) {
			HealthScript health = player.GetComponent<HealthScript> ();
			float tmp = maxHealth - currentHealth;
			health.hp = health.hp + tmp;	
			PlayerControl.Instance.healthCrateInv -= 1;
			invAmount.text = "" + PlayerControl.Instance.healthCrateInv;
		}
	}
}
