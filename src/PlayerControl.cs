using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Player one's state for the match of this scene: ammo, chosen weapon, pre-match money, health,
/// repair kits, add-on, colour and the winner, read by other scripts through Instance.
/// </summary>
public class PlayerControl : MonoBehaviour {

	public static PlayerControl Instance;

	// Ammo by weapon prefab name; the basic shell stays at 0 since it never runs out.
	public Dictionary<string, int> weapon;
	public string weaponName = "01-Basic Shell";
	public int weaponId = 1;
	// Money of the pre-match shop.
	public int currentAmount = 1000;
	public float playerOneHealth = 200;
	public int healthCrateInv;
	// 0 none, 1 shield, 2 flares, 3 guide.
	public int addon;
	// 0 none, 1 player one, 2 player two.
	public int winner;
	public bool alive = true;
	public Quaternion barrelAngle;
	public int tankColor;

	void Awake () {
		if (Instance == null) {Instance = this;}
		// Every weapon prefab name is a key, as in GlobalControl's weaponinv.
		weapon = new Dictionary<string, int> ();
		foreach (GameObject weap in Resources.LoadAll<GameObject> ("Prefab/Weapons")) {
			weapon.Add (weap.name, 0);
		}
	}
}
