/*
 * Dresses the player-two tank prefab with an opponent's skin and decal, both picked by their
 * position in sprite lists loaded from Resources. It then spawns the tank at the second spawn
 * point and marks player two ready in TurnControl.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadLevelP2MPOpponent : MonoBehaviour {

	public GameObject playerTwo;

   	public GameObject spawnTwo;
	public Image sprite;

	float i = 0;
	float j = 0;


	public void StartP2Opponent(int color, int decal)
	{

		Sprite[] skinSprite = Resources.LoadAll<Sprite>("TankSkinIcon");
		foreach (Sprite sprites in skinSprite) {
			string spriteName = sprites.name;

			// Index 2 matches the third TankSkinIcon sprite, and that sprite's name also loads the
			// tank's TankSkin sprite.
			if (color == i) {
				playerTwo.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("TankSkin/" + spriteName);
				sprite.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("TankSkinIcon/" + spriteName);
			}
			i++;
		}

		Sprite[] decalSprite = Resources.LoadAll<Sprite>("Decal");
		foreach (Sprite decals in decalSprite) {
			string decalName = decals.name;

			if (decal == j) {
				playerTwo.transform.GetChild(2).GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Decal/" + decalName);
			}
			j++;
		}

		// The prefab is edited before this call so that the spawned copy carries the chosen
		// sprites.
		Instantiate (playerTwo, spawnTwo.transform.position, Quaternion.identity);
		TurnControl.Instance.playerTwoReady = true;
	}
}
