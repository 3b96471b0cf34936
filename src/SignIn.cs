/*
 * Signs the local user into Google Play Games unless already authenticated. On success the
 * callback shows the user name in the GoogleText label, records the signed-in state and saves; on
 * failure it reveals the message panel with an error.
 */
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;

public class SignIn : MonoBehaviour {

    CanvasGroup messageScreen;
    Text setupText;

	public void GSignIn(){	
		if(!PlayGamesPlatform.Instance.localUser.authenticated){
			PlayGamesPlatform.Instance.localUser.Authenticate((bool success) =>
			{
				if (success) {
                    setupText = GameObject.Find("GoogleText").GetComponent<Text>();
                    setupText.text = "You are signed in as " + PlayGamesPlatform.Instance.localUser.userName;
					// 0 marks signed in; SignOut stores 1 for the signed-out state.
					GlobalControl.Instance.signedOut = 0;
					GameSave.SaveGame();
				} else {
					messageScreen = GameObject.Find("MessagePanel").GetComponent<CanvasGroup>();
					setupText = GameObject.Find("MessageText").GetComponent<Text>();
                    setupText.text = "There was an error Signing into Google Play Services.";
					
					messageScreen.alpha = 1;
                    messageScreen.interactable = true;
                    messageScreen.blocksRaycasts = true;
				}
			});
		}	
	}

}
