/*
 * Dresses the player-one tank prefab with an opponent's skin and decal, both picked by their
 * position in sprite lists loaded from Resources. It then spawns the tank at the first spawn point
 * and marks player one ready in TurnControl.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadLevelP1MPOpponent : MonoBehaviour {

	public GameObject player;

   	public GameObject spawnOne;
	public Image sprite;

	float i = 0;
	float j = 0;


	public void StartP1Opponent(int color, int decal)
	{
				
		Sprite[] skinSprite = Resources.LoadAll<Sprite>("TankSkinIcon");
		foreach (Sprite sprites in skinSprite) {
			string spriteName = sprites.name;

			// Index 2 matches the third TankSkinIcon sprite, and that sprite's name also loads the
			// tank's TankSkin sprite.
			if (color == i) {
				player.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("TankSkin/" + spriteName);
				sprite.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("TankSkinIcon/" + spriteName);
			}
			i++;
		}

		Sprite[] decalSprite = Resources.LoadAll<Sprite>("Decal");
		foreach (Sprite decals in decalSprite) {
			string decalName = decals.name;

			if (decal == j) {
				player.transform.GetChild(2).GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Decal/" + decalName);
			}
			j++;
		}

		// The prefab is edited before this call so that the spawned copy carries the chosen
		// sprites.
		Instantiate (player, spawnOne.transform.position, Quaternion.identity);
		TurnControl.Instance.playerOneReady = true;
	}
}
