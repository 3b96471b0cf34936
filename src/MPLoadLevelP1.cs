/*
 * Starts a multiplayer level for player one. It spawns the tank, sets the turn to 1 with player
 * one not yet fired, and builds the inventory. It then stores the current health and sends that
 * health with the chosen color and decal to the opponent.
 */
using UnityEngine;

public class MPLoadLevelP1 : MonoBehaviour {

    public GameObject player;

    public GameObject spawnOne;
    public GameObject inv;

	public void StartLevel()
	{
		Instantiate (player, spawnOne.transform.position, Quaternion.identity);
		TurnControl.Instance.playerTurn = 1f;
		TurnControl.Instance.playerOneFired = false;
		TurnControl.Instance.playerOneReady = true;

		inv.GetComponent<InGameInventory> ().SetupInventory ();

		int color = TurnControl.Instance.color;
		int decal = TurnControl.Instance.decal;
		var health = PlayerControl.Instance.playerOneHealth;
		// Kept for the resends until the opponent acknowledges the start data.
		TurnControl.Instance.p1MaxHealth = health;
		MultiplayerController.Instance.SendBlueSelectUpdate (health, color, decal);
	}
}
