/*
 * Repair-kit button for player one that heals up to 50 points per kit. The kit count is copied
 * from GlobalControl at Start, kept in a local field, and written back after each use so the
 * global total follows it. Update greys the button out and blanks the count whenever no kits
 * remain.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBtn: MonoBehaviour {

	Button btn;
	int healthInv;
	GameObject player;
	float maxHealth;
	float currentHealth;
	public Text invAmount;

	public Sprite btnActive;
	public Sprite btnInactive;


	// Use this for initialization
	void Start () {
		btn = GetComponent<Button>();
		healthInv = GlobalControl.Instance.healthInv;
		player = GameObject.FindGameObjectWithTag ("Player One");
		invAmount.text = "" + healthInv;
	}

	// Update is called once per frame
	void Update () {
		// Checked every frame. The count text is blanked at zero but not rewritten at one or more,
		// because UseRepairKit updates it whenever a kit is spent.
		if (healthInv == 0) {
			btn.interactable = false;
			this.GetComponent<Image> ().sprite = btnInactive;
			invAmount.text = " ";
		}
		if (healthInv >= 1) {
			btn.interactable = true;
			this.GetComponent<Image> ().sprite = btnActive;
		}
	}

	/// <summary>
	/// Does not check the kit count itself and relies on the button being non-interactable at zero.
	/// A kit is spent only when health is below the maximum.
	/// </summary>
	public void UseRepairKit(){
		maxHealth = player.GetComponent <HealthScript>().maxHealth;
		currentHealth = player.GetComponent <HealthScript>().hp;
		float possibleHeal = maxHealth - 50f;
		// The full 50 is given only when it cannot overshoot: with a maximum of 200, hp below 150
		// gains 50.
		if (currentHealth < possibleHeal) {
			HealthScript health = player.GetComponent<HealthScript> ();
			health.hp = health.hp + 50f;	
			healthInv -= 1;
			GlobalControl.Instance.healthInv = healthInv;
			invAmount.text = "" + healthInv;
		} else if ((currentHealth < maxHealth)  && (currentHealth >= possibleHeal)) {
			HealthScript health = player.GetComponent<HealthScript> ();
			float tmp = maxHealth - currentHealth;
			health.hp = health.hp + tmp;	
			healthInv -= 1;
			GlobalControl.Instance.healthInv = healthInv;
			invAmount.text = "" + healthInv;
		}
	}
}
