/*
 * Spawns the player at spawnOne and the enemy at spawnTwo with no rotation, then builds the
 * in-game weapon inventory on inv.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadLevel : MonoBehaviour {

	public GameObject player;
	public GameObject enemy;
	public GameObject spawnOne;
	public GameObject spawnTwo;
	public GameObject inv;

	public void StartLevel() {
		Instantiate(player, spawnOne.transform.position, Quaternion.identity);
		Instantiate(enemy, spawnTwo.transform.position, Quaternion.identity);
		inv.GetComponent<InGameInventoryVSComp> ().SetupInventory();
	}
}
