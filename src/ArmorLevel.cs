using UnityEngine;
using UnityEngine.UI;

public class ArmorLevel : MonoBehaviour {
	public int armorLevel;
	public int buttonArmorLevel;
	int nextArmorLevel;
	// Use this for initialization
	void Start () {
		armorLevel = PlayerPrefs.GetInt ("ArmorLevel");
		nextArmorLevel = armorLevel + 1;
	}
	
	// Update is called once per frame
	void Update () {
		// The level bought is reread, so a purchase moves every button on at once.
		nextArmorLevel = PlayerPrefs.GetInt ("ArmorLevel") + 1;
		// Only the button for the very next level can be clicked, so levels are bought in order.
		if (buttonArmorLevel == nextArmorLevel) {
			GetComponent<Button>().interactable = true;
		} else {
			GetComponent<Button> ().interactable = false;
		}
	}
	public void purchaseArmor(){
		PlayerPrefs.SetInt ("ArmorLevel", buttonArmorLevel);
		// Relies on buttons named "ArmorLvl" plus the level number being in the scene.
		GameObject thisArmor = GameObject.Find ("ArmorLvl"+nextArmorLevel);
		thisArmor.GetComponent<ArmorLevel>().armorLevel = nextArmorLevel;
	}
}
