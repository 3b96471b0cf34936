/*
 * Weapon shop for player one. Start adds one button per weapon prefab except the basic shell,
 * numbered from 0. Clicking a button shows that weapon's stats and owned count and rebinds the add
 * and subtract buttons to it. Add buys one bundle if PlayerControl's money covers the cost;
 * subtract sells one back. Each trade updates the money and owned-count texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameWeaponGallery : MonoBehaviour {

	public GameObject buttonPrefab;
	public Transform buttonContainer;
	public Text weaponName;
	public Text description;
	public Image sprite;
	public Button addBundle;
	public Button subtractBundle;
	public Text currentCapitol;
	public Text weaponInv;

	private WeaponItem item;
	private WeaponItem fitem;

	public Text cost;
	public Text bundleAmountText;
	public Text damageText;

	private int buttonIndex=0;

	public int idcheck;

	void Start() {
		GameObject[] results = Resources.LoadAll<GameObject>("Prefab/Weapons");
		for (int f = 0; f < results.Length; f++) {
			
			if (results [f].name != "01-Basic Shell") {
				GameObject go = (GameObject)Instantiate (buttonPrefab);
				go.gameObject.name = "Weapon Button" + buttonIndex;
				go.transform.SetParent (buttonContainer, false);
				go.GetComponent<InGameItemDisplay> ().item = results [f].GetComponent<WeaponItem> ();
				item = go.GetComponent<InGameItemDisplay> ().item;
				go.transform.GetChild (0).GetComponent<Image> ().sprite = item.sprite;
				string fname = results [f].name;
				// Copied per iteration so each listener keeps its own index and name.
				int sendId = buttonIndex;

				go.GetComponent<Button> ().onClick.AddListener (() => {
					OnButtonClick (sendId, fname);
				});
				buttonIndex++;
			}
		}
	}

	public void OnButtonClick(int id, string filename) {
		fitem = Resources.Load<WeaponItem>("Prefab/Weapons/" + filename);
		sprite.sprite = fitem.sprite;
		weaponName.text = fitem.displayName;
		description.text = fitem.desc;
		bundleAmountText.text = "" + fitem.bundleAmount;
		damageText.text = "" + fitem.maxDamage;
		cost.text = "$" + fitem.cost;
		int wbundle = fitem.bundleAmount;
		int wcost = fitem.cost;


		int val = PlayerControl.Instance.weapon[filename];
		weaponInv.text = "" + val;
		// Clearing old listeners first means add and subtract act only on the weapon selected
		// last. Without this, every earlier selection would trade as well.
		addBundle.GetComponent<Button> ().onClick.RemoveAllListeners ();
		subtractBundle.GetComponent<Button> ().onClick.RemoveAllListeners ();
		addBundle.GetComponent<Button> ().onClick.AddListener (() => {OnAddClick(filename, wbundle, wcost);});
		subtractBundle.GetComponent<Button> ().onClick.AddListener (() => {OnSubtractClick(filename, wbundle, wcost);});
	}

	public void OnAddClick(string wid, int wbundle, int wpcost) {
		// Buying is allowed when money equals the cost, for example cost 200 with money 200, which
		// leaves 0.
		if (wpcost <= PlayerControl.Instance.currentAmount) {
			int val = PlayerControl.Instance.weapon[wid];
			// Adds a whole bundle, not one unit. Example: owning 10 with a bundle of 5 gives 15.
			val = val + wbundle;
			PlayerControl.Instance.weapon[wid] = val;
			PlayerControl.Instance.currentAmount -= wpcost;
			currentCapitol.text = "$" + PlayerControl.Instance.currentAmount;
			weaponInv.text = "" + val;
		}
	}

	/// <summary>
	/// Sells a bundle when at least a bundle is owned and the money is under 1000.
	/// </summary>
	public void OnSubtractClick(string wid, int wbundle, int wpcost) {
		int val = PlayerControl.Instance.weapon[wid];
		if (val >= wbundle && PlayerControl.Instance.currentAmount < 1000) {
			val = val - wbundle;
			PlayerControl.Instance.weapon[wid] = val;
			// Refunds the full bundle cost, so a buy followed by a sell leaves money where it
			// started.
			PlayerControl.Instance.currentAmount += wpcost;
			currentCapitol.text = "$" + PlayerControl.Instance.currentAmount;
			weaponInv.text = "" + val;
		}
	}
}
