/*
 * Connects two players through Google Play Games real-time multiplayer and carries their tank
 * match over it. It creates or joins a room, has one side choose and announce the map, and turns
 * each in-game update into a small byte message. A message is a protocol version byte, then a
 * one-character type byte, then ints and floats encoded with BitConverter. Each message is built
 * in one shared byte list and sent unreliably, either to a participant ID held by TurnControl or
 * to all peers. Incoming messages are checked for version and minimum length, decoded by type and
 * passed to updateListener when one is set.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine.SceneManagement;

/// <summary>
/// Only one instance exists, created lazily through Instance. That object is passed as the listener
/// to every room call, so its fields carry state from matchmaking through to the end of the match.
/// </summary>
public class MultiplayerController : RealTimeMultiplayerListener {

    //Singleton

    public static MultiplayerController Instance
    {
        get
        {
            // The constructor is private, so this lazy creation on first access is the only way to
            // get an instance.
            if (_instance == null)
            {
                _instance = new MultiplayerController();
            }

            return _instance;
        }
    }

    static MultiplayerController _instance = null;

    //Setup to use for setting up the game

    private MultiplayerController()
    {

        // Field initializers run before this body, so the capacity is 6: a 2-byte header plus one
        // 4-byte value. The list grows as needed for longer messages.
        _updateStartMessage = new List<byte>(_updateStartMessageLength);

    }

    /// <summary>
    /// These are passed to room creation as the minimum and maximum number of opponents, so 1 and 1
    /// ask for exactly one other player. gameVariation 0 is the variant passed with them.
    /// </summary>
    uint minPlayers = 1;
    uint maxPlayers = 1;
    uint gameVariation = 0;

    private List<byte> _updateMessage;
    /// <summary>
    /// Scratch buffer shared by every send method. Each method clears it, appends the header and
    /// payload, then copies it out with ToArray before sending, so a message must be fully built
    /// before the next one starts.
    /// </summary>
    private List<byte> _updateStartMessage;

    //Updater setup to listen to the winner determiner

    public MPUpdateListener updateListener;

    CanvasGroup errorScreen;
    Text setupText;
    Text sendText;
    /// <summary>
    /// Holds an invitation that was not auto-accepted until ShowInvite, AcceptPlayerInvite or
    /// DeclinePlayerInvite uses it. The accept and decline paths clear it.
    /// </summary>
    public Invitation mIncomingInvitation;
    CanvasGroup messageScreen;
    Text messageText;

    //Setup to match up to another player

    public void StartMatchMaking()

    {

        // The match type decides how the map is chosen in OnRoomConnected: 0 means random, 1 means
        // the host's chosen scene, 2 an invited player, who waits for the host's.
        matchType = 0;

        // This object is passed as the listener, so the room, peer and message callbacks below
        // fire on it as the room fills and connects.
        PlayGamesPlatform.Instance.RealTime.CreateQuickGame(minPlayers, maxPlayers, gameVariation, this);


    }

    /// <summary>
    /// The chosen scene is kept in loadScene and is broadcast in an 'L' message once the room
    /// connects.
    /// </summary>
    public void StartFriendMatch(int scene)

    {

        matchType = 1;

            PlayGamesPlatform.Instance.RealTime.CreateWithInvitationScreen(minPlayers, maxPlayers, gameVariation, this);

        loadScene = scene;

    }

    //Shows the setup panel while the room is being set up.
    public void OnRoomSetupProgress(float percent)
    {

        // Panels are looked up by name on every call. If an object is missing from the active
        // scene, Find returns null and GetComponent throws.
        errorScreen = GameObject.Find("SettingUpPanel").GetComponent<CanvasGroup>();
        setupText = GameObject.Find("SettingUpText").GetComponent<Text>();
        setupText.text = "Calling out your Opponent...";
        // Setting alpha to 1 and turning on interactable and blocksRaycasts shows the panel and
        // lets it take input. Every panel this class shows uses the same three settings.
        errorScreen.alpha = 1;
        errorScreen.interactable = true;
        errorScreen.blocksRaycasts = true;

    }

    //Game starts when the load message is sent to all.          
    public void OnRoomConnected(bool success)

    {


        if (success)
        {
            setupText = GameObject.Find("SettingUpText").GetComponent<Text>();
            setupText.text = "Loading Match...";
            // Resets the tank move counter so that each match numbers its 'C' and 'D' messages
            // starting from 1.
            _myMessageNum = 0;
            _myParticipantId = GetMyParticipantId();

            // Expects at least two connected participants. List positions 0 and 1 decide which ID
            // counts as player one and which as player two.
            List<Participant> players = GetAllPlayers();
            playerOneId = players[0].ParticipantId;
            playerTwoId = players[1].ParticipantId;

            // In a random match player one picks and announces the map, and in a friend match the
            // host announces its chosen one, whichever player it is. The other side waits for the
            // 'L' message and loads the scene when it arrives.
            if (_myParticipantId == playerOneId || matchType == 1)
            {
                // The host sends version, 'L' and the four bytes of loadScene, a 6-byte message
                // that matches GetMessageLength('L'). It then loads the same scene locally without
                // waiting for any reply.
                if (matchType == 1)
                {
                    _updateStartMessage.Clear();
                    _updateStartMessage.Add(_protocolVersion);
                    _updateStartMessage.Add((byte)'L');
                    _updateStartMessage.AddRange(BitConverter.GetBytes(loadScene));
                    byte[] messageToSend = _updateStartMessage.ToArray();

                    // The first argument false sends the message unreliably, as every send in this
                    // class does.
                    PlayGamesPlatform.Instance.RealTime.SendMessageToAll(false, messageToSend);
                    VSLoadingScreen.LoadScene(loadScene);
                }
                else if (matchType == 0)
                {
                    // Integer Random.Range excludes its upper bound, so the roll is 1 to 6 and
                    // each roll maps to one scene number below. For example, a roll of 5 loads 45
                    // and a roll of 6 falls through to the else and loads 44.
                    int scene = UnityEngine.Random.Range(1, 7);

                    if (scene == 1)
                    {
                        loadScene = 4;
                    }
                    else if (scene == 2)
                    {
                        loadScene = 41;
                    }
                    else if (scene == 3)
                    {
                        loadScene = 42;
                    }
                    else if (scene == 4)
                    {
                        loadScene = 43;
                    }
                    else if (scene == 5)
                    {
                        loadScene = 45;
                    }
                    else
                    {
                        loadScene = 44;
                    }

                    _updateStartMessage.Clear();
                    _updateStartMessage.Add(_protocolVersion);
                    _updateStartMessage.Add((byte)'L');
                    _updateStartMessage.AddRange(BitConverter.GetBytes(loadScene));
                    byte[] messageToSend = _updateStartMessage.ToArray();

                    PlayGamesPlatform.Instance.RealTime.SendMessageToAll(false, messageToSend);
                    VSLoadingScreen.LoadScene(loadScene);
                }

            }
        }
        else
        {
            // On failure only the status text changes. The setup panel, if OnRoomSetupProgress
            // showed it, stays visible.
            setupText = GameObject.Find("SettingUpText").GetComponent<Text>();
            setupText.text = "Something bad happened, and the match could not be setup...";
        }
    }

    //Both players leaving the game.
    public void OnLeftRoom()

    {
        // The platform calls this once this player has left the room, for example after LeaveGame;
        // it returns to scene 0 through LoadingScreen.
        LoadingScreen.LoadScene(0);

    }

    //Players leaving the game

    public void OnParticipantLeft(Participant participant)
    {
        // The notice is shown only while TurnControl reports the game is not over. This handler
        // uses ErrorPanelGeneric, while the other leave handlers use MessagePanel.
        if (TurnControl.Instance.gameOver == false)
        {
            messageScreen = GameObject.Find("ErrorPanelGeneric").GetComponent<CanvasGroup>();
            messageText = GameObject.Find("ErrorText").GetComponent<Text>();
            messageText.text = "Your opponent has run for the hills in fear.";
            messageScreen.alpha = 1;
            messageScreen.interactable = true;
            messageScreen.blocksRaycasts = true;
        }

    }
    public void OnPlayerLeft(string participant)
    {
        if (TurnControl.Instance.gameOver == false)
        {
            messageScreen = GameObject.Find("MessagePanel").GetComponent<CanvasGroup>();
            messageText = GameObject.Find("MessageText").GetComponent<Text>();
            messageText.text = "Your opponent may have broken the internet and can no longer continue.";
            messageScreen.alpha = 1;
            messageScreen.interactable = true;
            messageScreen.blocksRaycasts = true;
        }

    }


    public void OnPeersConnected(string[] participantIds)

    {

        // The text is the same for every ID, so the loop has the effect of setting it once. An
        // empty array leaves the text unchanged.
        foreach (string participantID in participantIds)

        {
            setupText = GameObject.Find("SettingUpText").GetComponent<Text>();
            setupText.text = "Found opponent...";
        }

    }

    public void OnPeersDisconnected(string[] participantIds)

    {
        if (TurnControl.Instance.gameOver == false)
        {
            messageScreen = GameObject.Find("MessagePanel").GetComponent<CanvasGroup>();
            messageText = GameObject.Find("MessageText").GetComponent<Text>();
            messageText.text = "Your opponents fear has gotten the better of them (or they broke the internet).";
            messageScreen.alpha = 1;
            messageScreen.interactable = true;
            messageScreen.blocksRaycasts = true;
        }

    }

    //Used for updating the game

    public void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data)

    {
        // Two bytes, version plus type, is the smallest possible message. A null or shorter array
        // is dropped without notice.
        if (data == null || data.Length < 2)
        {
            return;
        }
        byte protocol = data[0];
        // A version mismatch in either direction only shows a warning panel. Decoding continues
        // below using this side's layout.
        if (protocol < _protocolVersion)
        {
            messageScreen = GameObject.Find("MessagePanel").GetComponent<CanvasGroup>();
            messageText = GameObject.Find("MessageText").GetComponent<Text>();
            messageText.text = "Your opponent is using an older version of the game.  Things may go awry.";
            messageScreen.alpha = 1;
            messageScreen.interactable = true;
            messageScreen.blocksRaycasts = true;
        }
        else if (protocol > _protocolVersion)
        {
            messageScreen = GameObject.Find("MessagePanel").GetComponent<CanvasGroup>();
            messageText = GameObject.Find("MessageText").GetComponent<Text>();
            messageText.text = "You are using an older version of the game than your opponent.  Things may go awry.";
            messageScreen.alpha = 1;
            messageScreen.interactable = true;
            messageScreen.blocksRaycasts = true;
        }
        // The type byte is read as a character, so 'L', '1', 'C' and the others are compared as
        // plain ASCII codes.
        char messageType = (char)data[1];
        // GetMessageLength gives the minimum size for each type, which keeps every BitConverter
        // read below inside the array. Unknown types need only 2 bytes and then match none of the
        // branches.
        if (data.Length < GetMessageLength(messageType))
        {
            return;
        }
        //Load data
        if (messageType == 'L')
        {
            int scene = BitConverter.ToInt32(data, 2);
            // Scene numbers outside 0 to sceneCountInBuildSettings minus 1 are ignored, so nothing
            // is stored or loaded for them.
            if (scene < 0 || scene >= SceneManager.sceneCountInBuildSettings)
            {
                return;
            }
            opScene = scene;
            // The sender already loaded the scene when it sent this message, so only player two or
            // an invited player acts on it.
            if (_myParticipantId == playerTwoId || matchType == 2)
            {
                VSLoadingScreen.LoadScene(opScene);
            }
        }
        //Start values
        if (messageType == '1')

        {

            // Types '1' and '2' share one 14-byte layout: float max health at offset 2, int colour
            // at 6 and int decal at 10. They differ only in which listener method receives the
            // values.
            float maxHealth = BitConverter.ToSingle(data, 2);
            int colorNum = BitConverter.ToInt32(data, 6);
            int decalNum = BitConverter.ToInt32(data, 10);

            // With no listener set, the decoded values are discarded; this holds for every message
            // type below.
            if (updateListener != null)

            {

                updateListener.BlueStartUpdateReceived(senderId, maxHealth, colorNum, decalNum);

            }

        }

        if (messageType == '2')

        {

            float maxHealth = BitConverter.ToSingle(data, 2);
            int colorNum = BitConverter.ToInt32(data, 6);
            int decalNum = BitConverter.ToInt32(data, 10);

            if (updateListener != null)

            {

                updateListener.RedStartUpdateReceived(senderId, maxHealth, colorNum, decalNum);

            }

        }

        //Blue Y value
        if (messageType == '3')

        {

            // Types '3', '4', 'E' and 'F' each carry one float at offset 2, 6 bytes in all.
            float blYValue = BitConverter.ToSingle(data, 2);

            if (updateListener != null)

            {

                updateListener.BlueMoveUpdateReceived(senderId, blYValue);

            }

        }

        //Red Y Value
        if (messageType == '4')

        {

            float rdYValue = BitConverter.ToSingle(data, 2);

            if (updateListener != null)

            {

                updateListener.RedMoveUpdateReceived(senderId, rdYValue);

            }

        }

        //Blue health
        if (messageType == 'E')

        {

            float blHealth = BitConverter.ToSingle(data, 2);

            if (updateListener != null)

            {

                updateListener.BlueHealthUpdateReceived(senderId, blHealth);

            }

        }

        //Red Health
        if (messageType == 'F')

        {

            float rdHealth = BitConverter.ToSingle(data, 2);

            if (updateListener != null)

            {

                updateListener.RedHealthUpdateReceived(senderId, rdHealth);

            }

        }

        //Explosion position
        if (messageType == '5')
        {
            // Types '5' and '8' share the layout x at 2, y at 6 and turn ID at 10, but '5' goes to
            // ExPosUpdateReceived and '8' goes to CheckExPos.
            float exPosX = BitConverter.ToSingle(data, 2);
            float exPosY = BitConverter.ToSingle(data, 6);
            int turnID = BitConverter.ToInt32(data, 10);

            if (updateListener != null)

            {

                updateListener.ExPosUpdateReceived(senderId, exPosX, exPosY, turnID);

            }

        }
        //Projectile Position
        if (messageType == '6')
        {
            // The projectile position is two floats at offsets 2 and 6, 10 bytes in all, with no
            // turn ID.
            float projPosX = BitConverter.ToSingle(data, 2);
            float projPosY = BitConverter.ToSingle(data, 6);

            if (updateListener != null)

            {

                updateListener.ProjUpdateReceived(senderId, projPosX, projPosY);

            }
        }

        if (messageType == '7')
        {
            // Types '7', 'G' and 'H' carry only an int turn ID at offset 2.
            int turnID = BitConverter.ToInt32(data, 2);

            if (updateListener != null)

            {

                updateListener.ExPosReceived(senderId, turnID);

            }
        }

        if (messageType == 'G')
        {
            int turnID = BitConverter.ToInt32(data, 2);

            if (updateListener != null)

            {

                updateListener.BlueGameStartData(senderId, turnID);

            }
        }

        if (messageType == 'H')
        {
            int turnID = BitConverter.ToInt32(data, 2);

            if (updateListener != null)

            {

                updateListener.RedGameStartData(senderId, turnID);

            }
        }

        if (messageType == '8')
        {
            float exPosX = BitConverter.ToSingle(data, 2);
            float exPosY = BitConverter.ToSingle(data, 6);
            int turnID = BitConverter.ToInt32(data, 10);

            if (updateListener != null)

            {

                updateListener.CheckExPos(senderId, exPosX, exPosY, turnID);

            }

        }
        //Addon Data
        if (messageType == '9')

        {

            int addon = BitConverter.ToInt32(data, 2);

            if (updateListener != null)

            {
                updateListener.AddonDataReceived(senderId, addon);

            }

        }

        //Blue Tank Move
        if (messageType == 'C')
        {
            // Tank moves carry the sender's _myMessageNum, then x, y and angle, 2 + 4 × 4 = 18
            // bytes. The number rises by one for each move the sender sends.
            int messageNum = BitConverter.ToInt32(data, 2);
            float posX = BitConverter.ToSingle(data, 6);
            float posY = BitConverter.ToSingle(data, 10);
            float angle = BitConverter.ToSingle(data, 14);

            if (updateListener != null)

            {

                updateListener.BlueTankMoveUpdateReceived(senderId, messageNum, posX, posY, angle);

            }

        }

        //Red Tank Move
        if (messageType == 'D')
        {
            int messageNum = BitConverter.ToInt32(data, 2);
            float posX = BitConverter.ToSingle(data, 6);
            float posY = BitConverter.ToSingle(data, 10);
            float angle = BitConverter.ToSingle(data, 14);

            if (updateListener != null)

            {

                updateListener.RedTankMoveUpdateReceived(senderId, messageNum, posX, posY, angle);

            }

        }

        //Blue update values
        if (messageType == 'B')

        {

            // Types 'B' and 'R' carry a float power at offset 2 and an int shell at 6, 10 bytes in
            // all.
            float power = BitConverter.ToSingle(data, 2);
            int shell = BitConverter.ToInt32(data, 6);

            if (updateListener != null)

            {

                updateListener.BlueUpdateReceived(senderId, power, shell);

            }

        }

        //Red update values
        if (messageType == 'R')

        {

            float power = BitConverter.ToSingle(data, 2);
            int shell = BitConverter.ToInt32(data, 6);

            if (updateListener != null)

            {

                updateListener.RedUpdateReceived(senderId, power, shell);

            }

        }
    }

    /// <summary>
    /// Returns the minimum length for a type: 2 header bytes plus 4 for each encoded value. For 'C'
    /// that is 2 + 4 × 4 = 18, and for '5' it is 2 + 3 × 4 = 14. A new message type needs an entry
    /// here, or only its header is checked before decoding.
    /// </summary>
    private static int GetMessageLength(char messageType)
    {
        switch (messageType)
        {
            case 'L': case '3': case '4': case 'E': case 'F':
            case '7': case 'G': case 'H': case '9':
                return 6;
            case '6': case 'B': case 'R':
                return 10;
            case '1': case '2': case '5': case '8':
                return 14;
            case 'C': case 'D':
                return 18;
            default:
                return 2;
        }
    }

    private void ShowMPStatus(string message)

    {

        Debug.Log(message);

    }

    public List<Participant> GetAllPlayers()

    {

        // OnRoomConnected takes player roles from positions 0 and 1 of this list, in the order the
        // platform returns it.
        return PlayGamesPlatform.Instance.RealTime.GetConnectedParticipants();

    }

    public string GetMyParticipantId()

    {

        return PlayGamesPlatform.Instance.RealTime.GetSelf().ParticipantId;

    }


    //Sends to the other player the start values of their tank

    public void SendBlueSelectUpdate(float maxhealth, int color, int decal)

    {

        // Builds a 14-byte '1' message and sends it only to TurnControl's playerTwoID. It then
        // records in TurnControl that player one's start data has gone out.
        _updateStartMessage.Clear();
        _updateStartMessage.Add(_protocolVersion);
        _updateStartMessage.Add((byte)'1');
        _updateStartMessage.AddRange(BitConverter.GetBytes(maxhealth));
        _updateStartMessage.AddRange(BitConverter.GetBytes(color));
        _updateStartMessage.AddRange(BitConverter.GetBytes(decal));

        byte[] messageToSend = _updateStartMessage.ToArray();
        PlayGamesPlatform.Instance.RealTime.SendMessage(false, TurnControl.Instance.playerTwoID, messageToSend);
        TurnControl.Instance.p1GameStartData = true;
    }

    public void SendRedSelectUpdate(float maxhealth, int color, int decal)

    {

        // Mirror of the blue version: type '2' is sent to playerOneID and sets p2GameStartData
        // instead.
        _updateStartMessage.Clear();
        _updateStartMessage.Add(_protocolVersion);
        _updateStartMessage.Add((byte)'2');
        _updateStartMessage.AddRange(BitConverter.GetBytes(maxhealth));
        _updateStartMessage.AddRange(BitConverter.GetBytes(color));
        _updateStartMessage.AddRange(BitConverter.GetBytes(decal));

        byte[] messageToSend = _updateStartMessage.ToArray();
        PlayGamesPlatform.Instance.RealTime.SendMessage(false, TurnControl.Instance.playerOneID, messageToSend);
        TurnControl.Instance.p2GameStartData = true;
    }

    //Send values for updating the tank each round

    public void SendBlueUpdate(float power, int shell)

    {

        // Each blue-side message goes to TurnControl's playerTwoID and each red-side one to
        // playerOneID, so an update reaches only the opponent.
        _updateStartMessage.Clear();
        _updateStartMessage.Add(_protocolVersion);
        _updateStartMessage.Add((byte)'B');
        _updateStartMessage.AddRange(BitConverter.GetBytes(power));
        _updateStartMessage.AddRange(BitConverter.GetBytes(shell));

        byte[] messageToSend = _updateStartMessage.ToArray();

        PlayGamesPlatform.Instance.RealTime.SendMessage(false, TurnControl.Instance.playerTwoID, messageToSend);

    }

    public void SendRedUpdate(float power, int shell)

    {

        _updateStartMessage.Clear();
        _updateStartMessage.Add(_protocolVersion);
        _updateStartMessage.Add((byte)'R');
        _updateStartMessage.AddRange(BitConverter.GetBytes(power));
        _updateStartMessage.AddRange(BitConverter.GetBytes(shell));

        byte[] messageToSend = _updateStartMessage.ToArray();

        PlayGamesPlatform.Instance.RealTime.SendMessage(false, TurnControl.Instance.playerOneID, messageToSend);

    }

    //Tank move update

    public void SendBlueMoveUpdate(float angle)

    {

        // The single float, named angle here, reaches the receiver as the blue Y value passed to
        // BlueMoveUpdateReceived.
        _updateStartMessage.Clear();
        _updateStartMessage.Add(_protocolVersion);
        _updateStartMessage.Add((byte)'3');
        _updateStartMessage.AddRange(BitConverter.GetBytes(angle));

        byte[] messageToSend = _updateStartMessage.ToArray();

        PlayGamesPlatform.Instance.RealTime.SendMessage(false, TurnControl.Instance.playerTwoID, messageToSend);

    }

    public void SendRedMoveUpdate(float angle)

    {

        _updateStartMessage.Clear();
        _updateStartMessage.Add(_protocolVersion);
        _updateStartMessage.Add((byte)'4');
        _updateStartMessage.AddRange(BitConverter.GetBytes(angle));

        byte[] messageToSend = _updateStartMessage.ToArray();

        PlayGamesPlatform.Instance.RealTime.SendMessage(false, TurnControl.Instance.playerOneID, messageToSend);

    }

    //Tank health update

    public void SendBlueHealthUpdate(float health)

    {

        // A 6-byte 'E' message with the float health. The red version uses 'F' and is addressed to
        // player one.
        _updateStartMessage.Clear();
        _updateStartMessage.Add(_protocolVersion);
        _updateStartMessage.Add((byte)'E');
        _updateStartMessage.AddRange(BitConverter.GetBytes(health));

        byte[] messageToSend = _updateStartMessage.ToArray();

        PlayGamesPlatform.Instance.RealTime.SendMessage(false, TurnControl.Instance.playerTwoID, messageToSend);

    }

    public void SendRedHealthUpdate(float health)

    {

        _updateStartMessage.Clear();
        _updateStartMessage.Add(_protocolVersion);
        _updateStartMessage.Add((byte)'F');
        _updateStartMessage.AddRange(BitConverter.GetBytes(health));

        byte[] messageToSend = _updateStartMessage.ToArray();

        PlayGamesPlatform.Instance.RealTime.SendMessage(false, TurnControl.Instance.playerOneID, messageToSend);

    }

    public void SendBlueTankMoveUpdate(float x, float y, float angle)

    {
        // The counter is incremented before it is encoded, so the first move after OnRoomConnected
        // carries 1. Blue and red moves share this counter.
        _myMessageNum = _myMessageNum + 1;
        _updateStartMessage.Clear();
        _updateStartMessage.Add(_protocolVersion);
        _updateStartMessage.Add((byte)'C');
        _updateStartMessage.AddRange(BitConverter.GetBytes(_myMessageNum));
        _updateStartMessage.AddRange(BitConverter.GetBytes(x));
        _updateStartMessage.AddRange(BitConverter.GetBytes(y));
        _updateStartMessage.AddRange(BitConverter.GetBytes(angle));

        byte[] messageToSend = _updateStartMessage.ToArray();

        // Tank moves and the messages below go to all peers rather than to one ID; in a two-player
        // room that reaches the same opponent.
        PlayGamesPlatform.Instance.RealTime.SendMessageToAll(false, messageToSend);
    }

    public void SendRedTankMoveUpdate(float x, float y, float angle)

    {
        _myMessageNum = _myMessageNum + 1;
        _updateStartMessage.Clear();
        _updateStartMessage.Add(_protocolVersion);
        _updateStartMessage.Add((byte)'D');
        _updateStartMessage.AddRange(BitConverter.GetBytes(_myMessageNum));
        _updateStartMessage.AddRange(BitConverter.GetBytes(x));
        _updateStartMessage.AddRange(BitConverter.GetBytes(y));
        _updateStartMessage.AddRange(BitConverter.GetBytes(angle));

        byte[] messageToSend = _updateStartMessage.ToArray();

        PlayGamesPlatform.Instance.RealTime.SendMessageToAll(false, messageToSend);
    }

    public void SendProjPosUpdate(float x, float y)

    {
        _updateStartMessage.Clear();
        _updateStartMessage.Add(_protocolVersion);
        _updateStartMessage.Add((byte)'6');
        _updateStartMessage.AddRange(BitConverter.GetBytes(x));
        _updateStartMessage.AddRange(BitConverter.GetBytes(y));

        byte[] messageToSend = _updateStartMessage.ToArray();

        PlayGamesPlatform.Instance.RealTime.SendMessageToAll(false, messageToSend);

    }

    public void SendExPosUpdate(float x, float y, int turnID)

    {
        _updateStartMessage.Clear();
        _updateStartMessage.Add(_protocolVersion);
        _updateStartMessage.Add((byte)'5');
        _updateStartMessage.AddRange(BitConverter.GetBytes(x));
        _updateStartMessage.AddRange(BitConverter.GetBytes(y));
        _updateStartMessage.AddRange(BitConverter.GetBytes(turnID));

        byte[] messageToSend = _updateStartMessage.ToArray();

        PlayGamesPlatform.Instance.RealTime.SendMessageToAll(false, messageToSend);
        // Also stores the explosion position and turn ID locally in TurnControl, so the sender
        // holds the same values it broadcast.
        TurnControl.Instance.exPosX = x;
        TurnControl.Instance.exPosY = y;
        TurnControl.Instance.exPosId = turnID;
    }

    public void SendExPosReceived(int turnID)

    {

        // A 6-byte '7' message holding only the turn ID; the receiver passes it to ExPosReceived.
        _updateStartMessage.Clear();
        _updateStartMessage.Add(_protocolVersion);
        _updateStartMessage.Add((byte)'7');
        _updateStartMessage.AddRange(BitConverter.GetBytes(turnID));

        byte[] messageToSend = _updateStartMessage.ToArray();

        PlayGamesPlatform.Instance.RealTime.SendMessageToAll(false, messageToSend);
    }

    //Game start update

    public void GameStartBlueReceived(int turnID)

    {

        // 'G' here and 'H' in GameStartRedReceived reach the receiver's BlueGameStartData and
        // RedGameStartData respectively.
        _updateStartMessage.Clear();
        _updateStartMessage.Add(_protocolVersion);
        _updateStartMessage.Add((byte)'G');
        _updateStartMessage.AddRange(BitConverter.GetBytes(turnID));

        byte[] messageToSend = _updateStartMessage.ToArray();

        PlayGamesPlatform.Instance.RealTime.SendMessageToAll(false, messageToSend);

    }

    public void GameStartRedReceived(int turnID)

    {

        _updateStartMessage.Clear();
        _updateStartMessage.Add(_protocolVersion);
        _updateStartMessage.Add((byte)'H');
        _updateStartMessage.AddRange(BitConverter.GetBytes(turnID));

        byte[] messageToSend = _updateStartMessage.ToArray();

        PlayGamesPlatform.Instance.RealTime.SendMessageToAll(false, messageToSend);

    }

    //Explosion Position Update

    public void CheckExPos(float x, float y, int turnID)
    {
        // '8' has the same layout as '5' but does not touch TurnControl; the receiver routes it to
        // CheckExPos.
        _updateStartMessage.Clear();
        _updateStartMessage.Add(_protocolVersion);
        _updateStartMessage.Add((byte)'8');
        _updateStartMessage.AddRange(BitConverter.GetBytes(x));
        _updateStartMessage.AddRange(BitConverter.GetBytes(y));
        _updateStartMessage.AddRange(BitConverter.GetBytes(turnID));

        byte[] messageToSend = _updateStartMessage.ToArray();

        PlayGamesPlatform.Instance.RealTime.SendMessageToAll(false, messageToSend);

    }

    //Addon Data Update

    public void SendAddonData(int addon)

    {

        // A 6-byte '9' message with one int, which the receiver passes to AddonDataReceived.
        _updateStartMessage.Clear();
        _updateStartMessage.Add(_protocolVersion);
        _updateStartMessage.Add((byte)'9');
        _updateStartMessage.AddRange(BitConverter.GetBytes(addon));

        byte[] messageToSend = _updateStartMessage.ToArray();

        PlayGamesPlatform.Instance.RealTime.SendMessageToAll(false, messageToSend);


    }

    //Controls to leave game and return to the start menu

    public void LeaveGame()

    {

        // The return to scene 0 happens in OnLeftRoom, not here.
        PlayGamesPlatform.Instance.RealTime.LeaveRoom();


    }

    //Controls to sign out of the game.

    public void SignOut()

    {

        PlayGamesPlatform.Instance.SignOut();

    }
    /// <summary>
    /// Checks if the local user has authenticated.
    /// </summary>
    /// <returns><c>true</c>, if local user is authenticated, <c>false</c> otherwise.</returns>
    public bool IsAuthenticated()
    {
        return PlayGamesPlatform.Instance.localUser.authenticated;
    }

    
    /// <summary>
    /// Raises the invitation received event.  This function will be called if an incoming invitation is received.
    /// </summary>
    /// <param name="invitation">The incoming invitation in a valid state.</param>
    /// <param name="shouldAutoAccept">If set to <c>true</c>, the application should auto-accept this invitation.</param>
    public void OnInvitationReceived(Invitation invitation, bool shouldAutoAccept)
    {
        // An auto-accepted invitation joins at once as the invited side (match type 2), so this
        // side waits for the host's 'L' message. Other invitations are kept for ShowInvite and the
        // accept or decline buttons.
        if (shouldAutoAccept)
        {
            matchType = 2;
            PlayGamesPlatform.Instance.RealTime.AcceptInvitation(invitation.InvitationId,this);

        }
        else
        {
            mIncomingInvitation = invitation;

        }

    }
    
    /// <summary>
    /// Shows the invitation message allowing the user to decide what to do with it.
    /// </summary>
    public void ShowInvite()
    {
        messageScreen = GameObject.Find("InvitePanel").GetComponent<CanvasGroup>();
        messageText = GameObject.Find("InviteText").GetComponent<Text>();
        // Requires a stored invitation; if mIncomingInvitation is null, this line throws.
        messageText.text = mIncomingInvitation.Inviter.DisplayName + " has challenged you.";
        messageScreen.alpha = 1;
        messageScreen.interactable = true;
        messageScreen.blocksRaycasts = true;

    }

    /// <summary>
    /// Accepts the player invite.
    /// </summary>
    public void AcceptPlayerInvite()
    {
        // Marks this side as invited, so OnRoomConnected leaves the map choice to the host.
        matchType = 2;
        PlayGamesPlatform.Instance.RealTime.AcceptInvitation(mIncomingInvitation.InvitationId, this);
        

        // Clears the invitation and hides the invite panel by reversing the three settings used to
        // show it.
        mIncomingInvitation = null;
        messageScreen = GameObject.Find("InvitePanel").GetComponent<CanvasGroup>();
        messageScreen.alpha = 0;
        messageScreen.interactable = false;
        messageScreen.blocksRaycasts = false;

    }

    /// <summary>
    /// Declines the player invite.
    /// </summary>
    public void DeclinePlayerInvite()
    {
        // Requires a stored invitation and clears it afterwards, so the same invitation is not
        // handled twice.
        PlayGamesPlatform.Instance.RealTime.DeclineInvitation(mIncomingInvitation.InvitationId);
        mIncomingInvitation = null;

    }

    /// <summary>
    /// Opens the invitation inbox.
    /// </summary>
    public void Inbox()
    {
        // Any invitation accepted from the inbox makes this side the invited player, which loads
        // the host's scene when the 'L' message arrives.
        matchType = 2;
        PlayGamesPlatform.Instance.RealTime.AcceptFromInbox(this);
    }

    /// <summary>
    /// Written as the first byte of every message and compared with the first byte of every
    /// received one.
    /// </summary>
    byte _protocolVersion = 3;
    int _updateStartMessageLength = 6;
    /// <summary>
    /// Running count of tank move messages sent, reset to 0 in OnRoomConnected.
    /// </summary>
    int _myMessageNum;
    float _blueSendDelay;

    float _redSendDelay;
    //Used to send int for next level after both initial start messages are sent.
    int loadScene;
    /// <summary>
    /// The last scene received in an 'L' message. The receiving side loads it only when it is
    /// player two or the invited player.
    /// </summary>
    int opScene;
    //Used to determine whether its a friend or random match
    int matchType;
    /// <summary>
    /// Set in OnRoomConnected; the 'L' handler compares these to decide whether this side loads the
    /// received scene.
    /// </summary>
    private string _myParticipantId;
    private string playerOneId;
    private string playerTwoId;
}
