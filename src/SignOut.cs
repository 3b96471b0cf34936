/*
 * Signs out through MultiplayerController only when it reports an authenticated user, then records
 * the signed-out state, resets the sign-in label, shows a confirmation panel and saves the game.
 */
using UnityEngine;
using UnityEngine.UI;

public class SignOut : MonoBehaviour {
	
	CanvasGroup messageScreen;
	Text setupText;
    Text googleText;
	public void SignOutBtn(){
	if(MultiplayerController.Instance.IsAuthenticated()){
		MultiplayerController.Instance.SignOut();
		GlobalControl.Instance.signedOut = 1;
        googleText = GameObject.Find("GoogleText").GetComponent<Text>();
		googleText.text = "You are not currently signed in.";
		messageScreen = GameObject.Find("MessagePanel").GetComponent<CanvasGroup>();
		setupText = GameObject.Find("MessageText").GetComponent<Text>();
		setupText.text = "You have been signed out of Google Play Services.";
			
		// All three flags together make the panel visible and able to take input.
		messageScreen.alpha = 1;
		messageScreen.interactable = true;
		messageScreen.blocksRaycasts = true;
		GameSave.SaveGame();
		}
	}
}
