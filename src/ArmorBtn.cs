/*
 * Armor upgrade entry in the campaign shop. SelectArmor fills the shared detail panel and binds
 * the purchase button to RaiseArmorRating while playerHP is below 400. RaiseArmorRating spends
 * wealth, raises playerHP on GlobalControl, updates both wealth labels and the level label, then
 * saves the game.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArmorBtn : MonoBehaviour {
	public int plusArmorRating;
	public Text playerHp;
	public Text currentWealth;
	public Text currentWealth2;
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
	public Button equip;
	public Text armorLevel;
	int hp;

	public void SelectArmor(){
		upgradeName.text = "Upgrade Armor";
		description.text = "This will upgrade your tanks armor, increasing the amount of health your tank starts off with.  This upgrade is stackable 4 times.";
		upgradeImage.sprite = upgradeSprite;
		costText.text = "" + cost;
		aidImage.sprite = aidSprite;
		aidAmount.text = "+50";
		purchase.GetComponentInChildren<Text> ().text = "Purchase";
		equip.GetComponent<Button> ().interactable = false;
		hp = GlobalControl.Instance.playerHP;
		// Clearing first stops repeated selections from stacking purchase handlers.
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
		int currentAmount = GlobalControl.Instance.wealth; 
		hp = GlobalControl.Instance.playerHP;
		// Funds and the 400 cap are checked again here, since the button can be pressed after the
		// panel was filled.
		if (currentAmount >= cost && hp < 400) {
			int newHp = hp + plusArmorRating;
			GlobalControl.Instance.playerHP = newHp;
			playerHp.text = "" + newHp;
			int newAmount = currentAmount - cost;
			GlobalControl.Instance.wealth = newAmount;
			currentWealth.text = "$" + newAmount;
			currentWealth2.text = "$" + newAmount;
			// Levels assume steps of 50 from 200: 300 + 50 = 350 shows "3". Any other total leaves
			// the label unchanged.
			if (newHp == 200) {
				armorLevel.text = "0";
			}
			if (newHp == 250) {
				armorLevel.text = "1";
			}
			if (newHp == 300) {
				armorLevel.text = "2";
			}
			if (newHp == 350) {
				armorLevel.text = "3";
			}
			if (newHp == 400) {
				armorLevel.text = "4";
			}
			GameSave.SaveGame ();
		}
	}
}
