/*
 * Weapon shop for player two; it works like the player-one gallery but reads and writes
 * PlayerControlP2's weaponP2 counts and money. Start builds a button per weapon prefab except the
 * basic shell, numbered from 0. Selecting a weapon shows its stats and owned count and rebinds add
 * and subtract to it. Add buys one bundle when affordable; subtract sells one back.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameWeaponGalleryP2 : MonoBehaviour {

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
				// The per-iteration copy keeps each listener's index and name separate.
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

		int val = PlayerControlP2.Instance.weaponP2[filename];
		weaponInv.text = "" + val;
		// Removing old listeners keeps add and subtract tied only to the latest selection instead
		// of stacking trades for every weapon viewed.
		addBundle.GetComponent<Button> ().onClick.RemoveAllListeners ();
		subtractBundle.GetComponent<Button> ().onClick.RemoveAllListeners ();
		addBundle.GetComponent<Button> ().onClick.AddListener (() => {OnAddClick(filename, wbundle, wcost);});
		subtractBundle.GetComponent<Button> ().onClick.AddListener (() => {OnSubtractClick(filename, wbundle, wcost);});
	}

	public void OnAddClick(string wid, int wbundle, int wpcost) {
		// Money equal to the cost is enough; the purchase can bring money to exactly 0.
		if (wpcost <= PlayerControlP2.Instance.currentAmount) {
			int val = PlayerControlP2.Instance.weaponP2[wid];
			// Adds a full bundle, e.g. 5 owned plus a bundle of 5 gives 10.
			val = val + wbundle;
			PlayerControlP2.Instance.weaponP2[wid] = val;
			PlayerControlP2.Instance.currentAmount -= wpcost;
			currentCapitol.text = "$" + PlayerControlP2.Instance.currentAmount;
			weaponInv.text = "" + val;
		}
	}

	/// <summary>
	/// Sells a bundle while player two owns at least a bundle and has less than 1000.
	/// </summary>
	public void OnSubtractClick(string wid, int wbundle, int wpcost) {
		int val = PlayerControlP2.Instance.weaponP2[wid];
		if (val >= wbundle && PlayerControlP2.Instance.currentAmount < 1000) {
			val = val - wbundle;
			PlayerControlP2.Instance.weaponP2[wid] = val;
			// The refund equals the purchase cost, so buying then selling is money-neutral.
			PlayerControlP2.Instance.currentAmount += wpcost;
			currentCapitol.text = "$" + PlayerControlP2.Instance.currentAmount;
			weaponInv.text = "" + val;
		}
	}
}
