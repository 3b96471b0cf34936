/*
 * Holds the WeaponItem a button shows and, at Start, copies its sprite into btnSprite when both
 * are set.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameItemDisplay : MonoBehaviour {

	public Image btnSprite;

	public WeaponItem item;
	// Use this for initialization
	void Start () {
		if (item != null) {
			Prime (item);
		}
	}

	public void Prime (WeaponItem item) {
		if (btnSprite != null) {
			btnSprite.sprite = item.sprite;
		}
	}
}
