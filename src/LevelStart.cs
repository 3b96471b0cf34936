/*
 * Loads the saved tank colour and decal names from PlayerPrefs. It applies the matching sprites
 * from the TankSkin, Decal and TankSkinIcon resource folders to the player and to the preview
 * image.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelStart : MonoBehaviour {

	public GameObject player;
	public Image showTank;
	// Use this for initialization
	void Start () {

		string currentTankColor = PlayerPrefs.GetString ("TankColor");
		string currentTankDecal = PlayerPrefs.GetString ("TankDecal");

		player.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("TankSkin/" + currentTankColor);
		// The decal renderer must be the player's third child.
		player.transform.GetChild(2).GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Decal/" + currentTankDecal);

		showTank.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("TankSkinIcon/" + currentTankColor);
		showTank.transform.GetChild (0).GetComponent<Image> ().sprite = Resources.Load<Sprite>("Decal/" + currentTankDecal);
	}
}
