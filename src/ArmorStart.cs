/*
 * Shows the armor level for the stored playerHP at start: 200 is "0", rising by one per 50 up to
 * 400, which is "4".
 */
using UnityEngine;
using UnityEngine.UI;

public class ArmorStart : MonoBehaviour {
	
	int hp;
	public Text armorLevel;
	// Use this for initialization
	void Start () {
		hp = GlobalControl.Instance.playerHP;
		if (hp == 200) {
			armorLevel.text = "0";
		}
		if (hp == 250) {
			armorLevel.text = "1";
		}
		if (hp == 300) {
			armorLevel.text = "2";
		}
		if (hp == 350) {
			armorLevel.text = "3";
		}
		if (hp == 400) {
			armorLevel.text = "4";
		}
	}
}
