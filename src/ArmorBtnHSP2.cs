/*
 * Armor upgrade for player two's shop between rounds, using PlayerControlP2's health and money
 * rather than GlobalControl, with no save. SelectArmor fills the panel and enables purchase below
 * 400 health. RaiseArmorRating pays and adds the bonus.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArmorBtnHSP2 : MonoBehaviour {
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
		hp = PlayerControlP2.Instance.playerTwoHealth;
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
		int currentAmount = PlayerControlP2.Instance.currentAmount; 
		hp = PlayerControlP2.Instance.playerTwoHealth;
		// Rechecks money and the cap at click time, so a press with too little money does nothing.
		if (currentAmount >= cost && hp < 400) {
			float newHp = hp + plusArmorRating;
			PlayerControlP2.Instance.playerTwoHealth = newHp;
			playerHp.text = "" + newHp;
			int newAmount = currentAmount - cost;
			PlayerControlP2.Instance.currentAmount = newAmount;
			currentWealth.text = "$" + newAmount;
			// Disables the button at the cap: 350 + 50 = 400 shows "Upgrade Maxed".
			if(newHp >= 400){
				purchase.GetComponent<Button> ().interactable = false;
				purchase.GetComponentInChildren<Text> ().text = "Upgrade Maxed";
			}
		}
	}
}
