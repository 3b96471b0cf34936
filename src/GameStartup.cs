/*
 * Keeps the screen awake and configures Google Play Games with MultiplayerController's invitation
 * handler. It signs in only when GlobalControl.signedOut is 0; otherwise the "GoogleText" label
 * says the player is not signed in. SignIn authenticates when needed and reports the account name,
 * or on failure shows the message panel as well.
 */
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;

public class GameStartup : MonoBehaviour {

    int signedOut;
    private CanvasGroup messageScreen;
    private Text setupText;
    private Text googleText;

    // Use this for initialization
    void Start ()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        signedOut = GlobalControl.Instance.signedOut;

        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
            .WithInvitationDelegate(MultiplayerController.Instance.OnInvitationReceived).Build();
        // The configured client is set up here, before any sign-in or activation.
        PlayGamesPlatform.InitializeInstance(config);


        // signedOut is the value saved in stats slot 32.
        if (signedOut == 0)
        {
            this.SignIn();
            PlayGamesPlatform.DebugLogEnabled = true;
            PlayGamesPlatform.Activate();
        } else
        {
            googleText = GameObject.Find("GoogleText").GetComponent<Text>();
            googleText.text = "You are not currently signed in.";
        }
    }

    public void SignIn()
    {
        if (!PlayGamesPlatform.Instance.localUser.authenticated)
        {
            // Authenticate reports its result through the callback, which is why the labels are
            // looked up inside it.
            PlayGamesPlatform.Instance.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    googleText = GameObject.Find("GoogleText").GetComponent<Text>();
                    googleText.text = "You are signed in as " + PlayGamesPlatform.Instance.localUser.userName;
                }
                else
                {
                    // On failure the message panel is shown and made clickable, and the account
                    // label is reset to not signed in.
                    messageScreen = GameObject.Find("MessagePanel").GetComponent<CanvasGroup>();
                    setupText = GameObject.Find("MessageText").GetComponent<Text>();
                    setupText.text = "There was an error Signing into Google Play Services.";
                    messageScreen.alpha = 1.0f;
                    messageScreen.interactable = true;
                    messageScreen.blocksRaycasts = true;
                    googleText = GameObject.Find("GoogleText").GetComponent<Text>();
                    googleText.text = "You are not currently signed in.";
                }
            });
        } else
        {
            // Already authenticated: only the label is updated.
            googleText = GameObject.Find("GoogleText").GetComponent<Text>();
            googleText.text = "You are signed in as " + PlayGamesPlatform.Instance.localUser.userName;
        }
    }
}
