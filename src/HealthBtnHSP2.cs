/*
 * Repair-kit button for player two that heals up to 50 points per kit and spends kits directly
 * from PlayerControlP2's healthCrateInv. SetupHealthBtn must run first: it finds the Player Two
 * object, shows the kit count and takes the health cap from PlayerControlP2.playerTwoHealth at
 * that moment. Until setup runs, Update leaves the button unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBtnHSP2 : MonoBehaviour {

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
		player = GameObject.FindGameObjectWithTag ("Player Two");
		invAmount.text = "" + PlayerControlP2.Instance.healthCrateInv;
		// Captured once, so later changes to playerTwoHealth do not change the cap that
		// UseRepairKit uses.
		maxHealth = PlayerControlP2.Instance.playerTwoHealth;
		setupComplete = true;
	}

	// Update is called once per frame
	void Update () {
		if (setupComplete) {
			if (PlayerControlP2.Instance.healthCrateInv == 0) {
				btn.interactable = false;
				this.GetComponent<Image> ().sprite = btnInactive;
				invAmount.text = " ";
			}
			if (PlayerControlP2.Instance.healthCrateInv >= 1) {
				btn.interactable = true;
				this.GetComponent<Image> ().sprite = btnActive;
			}
		}
	}

	/// <summary>
	/// Heals 50 when hp is at least 50 below the captured cap and otherwise fills the gap. At or
	/// above the cap nothing happens and no kit is spent. For example, with a cap of 250, hp 220
	/// gains 30.
	/// </summary>
	public void UseRepairKit(){
		currentHealth = player.GetComponent <HealthScriptP2>().hp;
		float possibleHeal = maxHealth - 50f;
		if (setupComplete && (currentHealth < possibleHeal)) {
			HealthScriptP2 health = player.GetComponent<HealthScriptP2> ();
			health.hp = health.hp + 50f;	
			PlayerControlP2.Instance.healthCrateInv -= 1;
			invAmount.text = "" + PlayerControlP2.Instance.healthCrateInv;
		} else if ((setupComplete) && (currentHealth < maxHealth) && (currentHealth >= possibleHeal)) {
			HealthScriptP2 health = player.GetComponent<HealthScriptP2> ();
			float tmp = maxHealth - currentHealth;
			health.hp = health.hp + tmp;	
			PlayerControlP2.Instance.healthCrateInv -= 1;
			invAmount.text = "" + PlayerControlP2.Instance.healthCrateInv;
		}
	}
}
