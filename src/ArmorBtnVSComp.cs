/*
 * Armor upgrade for player one against the computer. It stores health and money on PlayerControl
 * and does not save. Purchase is offered below 400 health, and each purchase adds plusArmorRating
 * and deducts cost.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArmorBtnVSComp : MonoBehaviour {
	public int plusArmorRating;
	public Text playerHp;
	public Text currentWealth;
	public int cost;
	public Text description;
	public Text upgradeName;
	public Text costText;
	public Image aidImage;
	public Sprite aidSprite;
	public Text aidAmount;
	public Image upgradeImage;
	public Sprite upgradeSprite;
	public Button purchase;
	float hp;

	public void SelectArmor(){
		upgradeName.text = "Upgrade Armor";
		description.text = "This will upgrade your tanks armor, increasing the amount of health your tank starts off with.  This upgrade is stackable 4 times.";
		upgradeImage.sprite = upgradeSprite;
		costText.text = "" + cost;
		aidImage.sprite = aidSprite;
		aidAmount.text = "+50";
		purchase.GetComponentInChildren<Text> ().text = "Purchase";
		hp = PlayerControl.Instance.playerOneHealth;
		// Handlers are cleared before any are added, so reselecting binds one.
		purchase.GetComponent<Button> ().onClick.RemoveAllListeners ();
		if (hp < 400) {
			purchase.GetComponent<Button> ().interactable = true;
			purchase.GetComponent<Button> ().onClick.AddListener (delegate {
				RaiseArmorRating ();
			});
		} else {
			purchase.GetComponent<Button> ().interactable = false;
			purchase.GetComponentInChildren<Text> ().text = "Upgrade Maxed";
		}
	}
	public void RaiseArmorRating(){
		int currentAmount = PlayerControl.Instance.currentAmount; 
		hp = PlayerControl.Instance.playerOneHealth;
		// Only pays when funds cover cost and health is still below 400.
		if (currentAmount >= cost && hp < 400) {
			float newHp = hp + plusArmorRating;
			PlayerControl.Instance.playerOneHealth = newHp;
			playerHp.text = "" + newHp;
			int newAmount = currentAmount - cost;
			PlayerControl.Instance.currentAmount = newAmount;
			currentWealth.text = "$" + newAmount;
			// Reaching 400 or more locks the button and relabels it.
			if(newHp >= 400){
				purchase.GetComponent<Button> ().interactable = false;
				purchase.GetComponentInChildren<Text> ().text = "Upgrade Maxed";
			}
		}
	}
}
