/*
 * When StartLevel is called, spawns player one at its start point and fades in the red splash
 * screen. StartLevel also gives the turn to player one, clears that player's fired flag and sets
 * up the in-game inventory. Update then raises the splash alpha each frame until the panel is
 * fully shown and accepts input.
 */
using UnityEngine;

public class HSLoadLevelP1 : MonoBehaviour {

	public GameObject player;
	public GameObject spawnOne;
	public CanvasGroup redSplashScreen;
	private bool redFadeIn;
	public GameObject inv;

	// Use this for initialization
	void Start () {
		redFadeIn = false;
	}

	public void StartLevel(){
		Instantiate (player, spawnOne.transform.position, Quaternion.identity);
		redFadeIn = true;
		TurnControl.Instance.playerTurn = 1;
		TurnControl.Instance.playerOneFired = false;
		inv.GetComponent<InGameInventory> ().SetupInventory ();
	}

	void Update(){
		if (redFadeIn) {
			// Adds deltaTime / 0.2 per frame. At 60 frames per second each step is about 0.083, so
			// the alpha reaches 1 after about 12 frames.
			redSplashScreen.GetComponent<CanvasGroup> ().alpha = redSplashScreen.GetComponent<CanvasGroup> ().alpha + Time.deltaTime / 0.2f;
			if (redSplashScreen.GetComponent<CanvasGroup> ().alpha >= 1) {
				// Clamps any overshoot and ends the fade; only at this point does the splash start
				// taking clicks.
				redSplashScreen.GetComponent<CanvasGroup> ().alpha = 1;
				redSplashScreen.GetComponent<CanvasGroup> ().interactable = true;
				redSplashScreen.GetComponent<CanvasGroup> ().blocksRaycasts = true;
				redFadeIn = false;
			}
		}
	}
}
