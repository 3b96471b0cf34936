/*
 * Menu handlers for Google Play Games multiplayer. Quick start begins matchmaking through
 * MultiplayerController and shows the "SettingUpPanel" overlay with a waiting message; the other
 * handler opens the match inbox.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine.UI;

public class GPSGameType : MonoBehaviour {

    public CanvasGroup msgScreen;
    public Text setupText;

    public void SetPlayModeQuickStart()
    {
        MultiplayerController.Instance.StartMatchMaking();
        msgScreen = GameObject.Find("SettingUpPanel").GetComponent<CanvasGroup>();
        setupText = GameObject.Find("SettingUpText").GetComponent<Text>();
        setupText.text = "Finding your next victim...";
        // Alpha, interactable and blocksRaycasts are set together, so the panel both shows and
        // blocks input to the UI beneath it.
        msgScreen.alpha = 1.0f;
        msgScreen.interactable = true;
        msgScreen.blocksRaycasts = true;
    }

    public void OpenGameInbox ()
    {
        MultiplayerController.Instance.Inbox();
    }
}
