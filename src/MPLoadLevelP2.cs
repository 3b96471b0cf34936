/*
 * Starts a multiplayer level for player two. It spawns the tank, sets the turn to 1 with player
 * two not yet fired, and builds the inventory. It then stores the current health and sends that
 * health with the chosen color2 and decal2 to the opponent.
 */
using UnityEngine;

public class MPLoadLevelP2 : MonoBehaviour {

    public GameObject player;

    public GameObject spawnTwo;
    public GameObject inv;

    public void StartLevel()
	{
		Instantiate (player, spawnTwo.transform.position, Quaternion.identity);
		TurnControl.Instance.playerTurn = 1f;
		TurnControl.Instance.playerTwoReady = true;

		TurnControl.Instance.playerTwoFired = false;

		inv.GetComponent<InGameInventoryP2> ().SetupInventory ();

		int color = TurnControl.Instance.color2;
		int decal = TurnControl.Instance.decal2;
		var health = PlayerControlP2.Instance.playerTwoHealth;
		// Kept for the resends until the opponent acknowledges the start data.
		TurnControl.Instance.p2MaxHealth = health;
		MultiplayerController.Instance.SendRedSelectUpdate (health, color, decal);
	}
}
