using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Player two's state for the match of this scene: ammo, chosen weapon, pre-match money, health,
/// repair kits, add-on and colour, read by other scripts through Instance.
/// </summary>
public class PlayerControlP2 : MonoBehaviour {

	public static PlayerControlP2 Instance;

	// Ammo by weapon prefab name; the basic shell stays at 0 since it never runs out.
	public Dictionary<string, int> weaponP2;
	public string weaponName = "01-Basic Shell";
	public int weaponId = 1;
	// Money of the pre-match shop.
	public int currentAmount = 1000;
	public float playerTwoHealth = 200;
	public int healthCrateInv;
	// 0 none, 1 shield, 2 flares, 3 guide.
	public int addon;
	public bool alive = true;
	public Quaternion barrelAngle;
	public int tankColor;

	void Awake () {
		if (Instance == null) {Instance = this;}
		// Every weapon prefab name is a key, as in GlobalControl's weaponinv.
		weaponP2 = new Dictionary<string, int> ();
		foreach (GameObject weap in Resources.LoadAll<GameObject> ("Prefab/Weapons")) {
			weaponP2.Add (weap.name, 0);
		}
	}
}
