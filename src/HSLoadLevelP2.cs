/*
 * Player-two counterpart of the level loader. StartLevel spawns the player-two prefab at its spawn
 * point, clears player two's fired flag, sets up its inventory and starts fading in the blue
 * splash screen. Unlike player one's loader, it does not change whose turn it is.
 */
using UnityEngine;

public class HSLoadLevelP2 : MonoBehaviour {

	public GameObject playerTwo;
	public GameObject spawnTwo;
	public GameObject inv;
	public CanvasGroup blueSplashScreen;
	private bool blueFadeIn;


	// Use this for initialization
	void Start () {
		blueFadeIn = false;
	}

	public void StartLevel(){
		Instantiate (playerTwo, spawnTwo.transform.position, Quaternion.identity);
		TurnControl.Instance.playerTwoFired = false;
		inv.GetComponent<InGameInventoryP2> ().SetupInventory ();
		blueFadeIn = true;
	}

	void Update(){
		if (blueFadeIn) {
			// Fades at the same rate as the red splash: full opacity after about 0.2 seconds of
			// frame time, after which the panel takes input.
			blueSplashScreen.GetComponent<CanvasGroup> ().alpha = blueSplashScreen.GetComponent<CanvasGroup> ().alpha + Time.deltaTime / 0.2f;
			if (blueSplashScreen.GetComponent<CanvasGroup> ().alpha >= 1) {
				blueSplashScreen.GetComponent<CanvasGroup> ().alpha = 1;
				blueSplashScreen.GetComponent<CanvasGroup> ().interactable = true;
				blueSplashScreen.GetComponent<CanvasGroup> ().blocksRaycasts = true;
				blueFadeIn = false;
			}
		}
	}


}
