/*
 * Runs one device's side of a two-player networked tank match. It reads the two participants,
 * works out whether this device plays player one (blue) or player two (red), and registers with
 * MultiplayerController so incoming messages reach the Received and GameStartData methods. Each
 * frame, Update polls the shared TurnControl, PlayerControl and GlobalControl singletons: it shows
 * controls on the local turn, throttles outgoing angle and pose packets, resends start and
 * explosion data until the other side acknowledges it, flags a lost connection and ends turns on a
 * timer. Setup runs in this order: OnMatchStart, then MatchSetup, then PlayersReadyStartUp once
 * both players are ready.
 */
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames;

public class PlayerTurnControlScriptMP : MonoBehaviour, MPUpdateListener {
	/// <summary>
	/// Whose turn it is, 1 or 2, held as a float. It is copied from TurnControl.Instance.playerTurn
	/// on each ready frame and also set directly by the turn-over methods.
	/// </summary>
	public float control;
	public int winner;

	/// <summary>
	/// Copies of TurnControl's fired flags, refreshed each frame once players are ready, so they
	/// can lag a frame behind a received shot.
	/// </summary>
	public bool playerOneFired;
	public bool playerTwoFired;


	public Image turnIndicator;
	public Sprite red;
	public Sprite blue;

	public CanvasGroup playerOneControls;
	public CanvasGroup playerTwoControls;

	public CanvasGroup playerOneConsume;
	public CanvasGroup playerTwoConsume;

	public CanvasGroup playerOneStartScreen;
	public CanvasGroup playerTwoStartScreen;

	public CanvasGroup playerOneSplashScreen;
	public CanvasGroup playerTwoSplashScreen;

	public CanvasGroup playerOneNotScreen;
	public CanvasGroup playerTwoNotScreen;



	public GameObject p1Joystick;
	public GameObject p2Joystick;

	public Text weaponAmountP1;
	public Text weaponAmountP2;

	public Text playerOneName;
	public Text playerTwoName;


	public Slider p1power;
	public Slider p2power;

	/// <summary>
	/// Only the local player's tank is found, so on player one's device playerTwoTank stays null,
	/// and the reverse holds on player two's device.
	/// </summary>
	GameObject playerOneTank;
	GameObject playerTwoTank;

	private bool _multiplayerReady;
	/// <summary>
	/// This device's id is compared with playerOneId and playerTwoId to pick its side, and with
	/// each sender id so that its own messages are ignored.
	/// </summary>
	private string _myParticipantId;
	string playerOneId;
	string playerTwoId;

	/// <summary>
	/// PlayersReadyStartUp finds only the opponent's tank here; both fields stay null until it has
	/// run.
	/// </summary>
	GameObject opponentP1;
	GameObject opponentP2;
	public GameObject opponentControl;

	/// <summary>
	/// Latch that lets the both-ready start-up block in Update run a single time.
	/// </summary>
	bool playersReady;

	float angle;

	float power;
	int shell;

	float posY;
	float posX;

	/// <summary>
	/// Shared by PlayerOneMove and PlayerTwoMove; each device calls only one of them, so the two do
	/// not contend for it.
	/// </summary>
	float _nextBroadCastTime;
	float _nextP1TankPosBroadCastTime;
	float _nextP2TankPosBroadCastTime;
	/// <summary>
	/// g and h go to 0 while the connection-lost panel is shown for red and blue respectively, so
	/// the panel is hidden only once when packets resume. Starting at 1 keeps the hide branch from
	/// running before the panel has ever been shown.
	/// </summary>
	int g = 1, h = 1;
	/// <summary>
	/// a and b let each player's splash screen show once per turn and are cleared by the other
	/// player's turn-over. e and f accept start data once. i makes the game-over reporting run
	/// once.
	/// </summary>
	int a, b, e, f, i;

	CanvasGroup messageScreen;
	Text messageText;

	/// <summary>
	/// Highest tank-pose message number accepted so far from each side; a packet is applied only if
	/// its number is greater.
	/// </summary>
	int _lastBlueMessageNum;
	int _lastRedMessageNum;

	/// <summary>
	/// Seconds since the last accepted pose packet from that side, and the Time.time it arrived;
	/// Update shows the connection-lost panel above 1 s.
	/// </summary>
	float _blueConnectionTime;
	float _blueLastTimeConnected;
	float _redConnectionTime;
	float _redLastTimeConnected;

	void Start() {
		// Must run before anything else, because it fills the participant ids and registers the
		// update listener.
		OnMatchStart ();

		TurnControl.Instance.multiplayer = true;
		// mpTurn counts turns from 1, and each turn-over adds one. It is sent back when
		// acknowledging the opponent's start data.
		TurnControl.Instance.mpTurn = 1;
		playersReady = false;

		_lastBlueMessageNum = 0;
		_lastRedMessageNum = 0;
	}

	void OnMatchStart()
	{
		// Index 0 is taken as player one and index 1 as player two; with fewer than two
		// participants the indexing throws.
		_myParticipantId = MultiplayerController.Instance.GetMyParticipantId();
		var participants = MultiplayerController.Instance.GetAllPlayers();
		playerOneId = participants[0].ParticipantId;
		playerTwoId = participants[1].ParticipantId;

		TurnControl.Instance.playerOneID = participants [0].ParticipantId;
		TurnControl.Instance.playerTwoID = participants [1].ParticipantId;

		playerOneName.text = participants [0].DisplayName;
		playerTwoName.text = participants [1].DisplayName;

		MatchSetup ();
	}

	void MatchSetup()
	{
		// Only the local player's start screen and consume panel are shown, and the opponent's
		// weapon count is hidden.
		if (_myParticipantId == playerOneId) {
			playerOneStartScreen.alpha = 1f;
			playerOneStartScreen.interactable = true;
			playerOneStartScreen.blocksRaycasts = true;

			TurnControl.Instance.playerNumber = 1;

			playerOneConsume.alpha = 1f;
			playerOneConsume.interactable = true;
			playerOneConsume.blocksRaycasts = true;

			weaponAmountP2.GetComponent<Text> ().enabled = false;

		}

		if (_myParticipantId == playerTwoId) {
			playerTwoStartScreen.alpha = 1f;
			playerTwoStartScreen.interactable = true;
			playerTwoStartScreen.blocksRaycasts = true;

			TurnControl.Instance.playerNumber = 2;

			playerTwoConsume.alpha = 1f;
			playerTwoConsume.interactable = true;
			playerTwoConsume.blocksRaycasts = true;

			weaponAmountP1.GetComponent<Text> ().enabled = false;
		}

		// Set last, so messages are handled only once the ids and player number are in place.
		MultiplayerController.Instance.updateListener = this;

	}



	// Update is called once per frame
	void Update () {

		if (TurnControl.Instance.gameOver == false) {
			
			//When both players are selected
			if (TurnControl.Instance.playerOneReady == true && TurnControl.Instance.playerTwoReady == true && playersReady == false) {
				// The tank lookup runs 0.5 s later. Until then the tank fields are null, and the
				// null checks stop pose sending and receiving.
				Invoke ("PlayersReadyStartUp", 0.5f);
				TurnControl.Instance.playerTurn = 1;
				playersReady = true;
				TurnControl.Instance.playersReady = true;

				// The first turn, player one's, gets 30 s.
				roundTimer = Time.time + 30f;
			}

			//If players are ready----------------------------------------------------------------------------------------------------

			if (playersReady == true) {
				control = TurnControl.Instance.playerTurn;
				playerOneFired = TurnControl.Instance.playerOneFired;
				playerTwoFired = TurnControl.Instance.playerTwoFired;

				//Player One Controls
	
				if (control == 1 && playerOneFired == false && _myParticipantId == playerOneId) {
					PlayerOneMove ();
					playerOneControls.alpha = 1f;
					playerOneControls.interactable = true;
					playerOneControls.blocksRaycasts = true;
					if (a == 0) {
						playerOneSplashScreen.alpha = 1f;
						playerOneSplashScreen.interactable = true;
						playerOneSplashScreen.blocksRaycasts = true;
						a++;
					}
				}

				//Player Two Controls

				if (control == 2 && playerTwoFired == false && _myParticipantId == playerTwoId) {
					PlayerTwoMove ();
					playerTwoControls.alpha = 1f;
					playerTwoControls.interactable = true;
					playerTwoControls.blocksRaycasts = true;
					if (b == 0) {
						playerTwoSplashScreen.alpha = 1f;
						playerTwoSplashScreen.interactable = true;
						playerTwoSplashScreen.blocksRaycasts = true;
						b++;
					}
				}
			}

			//SendTankPosData----------------------------------------------------------------------------------------------------

			if (playersReady == true) {
				if (_myParticipantId == playerOneId) {
					// Position and tilt go out at most every 0.16 s, about six times a second, and
					// always for the local tank only, once PlayersReadyStartUp has looked it up.
					if (Time.time > _nextP1TankPosBroadCastTime && playerOneTank != null) {
						float playerPosX = playerOneTank.transform.position.x;
						float playerPosY = playerOneTank.transform.position.y;
						float playerAngle = playerOneTank.transform.rotation.eulerAngles.z;
						MultiplayerController.Instance.SendBlueTankMoveUpdate (playerPosX, playerPosY, playerAngle);
						_nextP1TankPosBroadCastTime = Time.time + 0.16f;
					}
				}

				if (_myParticipantId == playerTwoId) {
					if (Time.time > _nextP2TankPosBroadCastTime && playerTwoTank != null) {
						float playerPosX = playerTwoTank.transform.position.x;
						float playerPosY = playerTwoTank.transform.position.y;
						float playerAngle = playerTwoTank.transform.rotation.eulerAngles.z;
						MultiplayerController.Instance.SendRedTankMoveUpdate (playerPosX, playerPosY, playerAngle);
						_nextP2TankPosBroadCastTime = Time.time + 0.16f;
					}
				}
			}


			//SendExPosData---------------------------------------------------------------------------------------------------------

			if (TurnControl.Instance.exCheck == true) {
				MultiplayerController.Instance.SendExPosUpdate (TurnControl.Instance.exPosX, TurnControl.Instance.exPosY, TurnControl.Instance.exPosId);
			}

			//SendGameStartData-----------------------------------------------------------------------------------------------------

			if (_myParticipantId == playerOneId && TurnControl.Instance.p1GameStartData == true) {
				MultiplayerController.Instance.SendBlueSelectUpdate (TurnControl.Instance.p1MaxHealth, TurnControl.Instance.color, TurnControl.Instance.decal);
			}

			if (_myParticipantId == playerTwoId && TurnControl.Instance.p2GameStartData == true) {
				MultiplayerController.Instance.SendRedSelectUpdate (TurnControl.Instance.p2MaxHealth, TurnControl.Instance.color2, TurnControl.Instance.decal2);
			}

			//Connection Lost Events-------------------------------------------------------------------------------------------------

			if (_myParticipantId == playerOneId && playersReady == true) {

				//Red Players Connection Lost
				var participants = PlayGamesPlatform.Instance.RealTime.GetConnectedParticipants();
				int count = participants.Count;

				_redConnectionTime = Time.time - _redLastTimeConnected;

				if (_redConnectionTime > 1f && count > 1) {
					messageScreen = GameObject.Find ("ConnectionLost").GetComponent<CanvasGroup> ();
					messageText = GameObject.Find ("CLMessageText").GetComponent<Text> ();
					messageText.text = "Waiting For Connection...";
					messageScreen.alpha = 1f;
					messageScreen.interactable = true;
					messageScreen.blocksRaycasts = true;
					g = 0;
				}

				if (_redConnectionTime < 1f && g == 0) {
					messageScreen = GameObject.Find ("ConnectionLost").GetComponent<CanvasGroup> ();
					messageScreen.alpha = 0f;
					messageScreen.interactable = false;
					messageScreen.blocksRaycasts = false;
					g = g + 1;
				}

			}

			// Mirror of the check above, with player two watching blue's heartbeat and h as the
			// one-shot flag.
			if (_myParticipantId == playerTwoId && playersReady == true) {

				//Blue Players Connection Lost
				var participants = PlayGamesPlatform.Instance.RealTime.GetConnectedParticipants();
				int count = participants.Count;

				_blueConnectionTime = Time.time - _blueLastTimeConnected;

				if (_blueConnectionTime > 1f && count > 1) {
					messageScreen = GameObject.Find ("ConnectionLost").GetComponent<CanvasGroup> ();
					messageText = GameObject.Find ("CLMessageText").GetComponent<Text> ();
					messageText.text = "Waiting For Connection...";
					messageScreen.alpha = 1f;
					messageScreen.interactable = true;
					messageScreen.blocksRaycasts = true;
					h = 0;
				}
					
				if (_blueConnectionTime < 1f && h == 0) {
					messageScreen = GameObject.Find ("ConnectionLost").GetComponent<CanvasGroup> ();
					messageScreen.alpha = 0f;
					messageScreen.interactable = false;
					messageScreen.blocksRaycasts = false;
					h = h + 1;
				}

			}

			//TurnTimer--------------------------------------------------------------------------
			if (playersReady == true) {
				if (Time.time > roundTimer && control == 1 && playerOneFired == false) {
					playerOneControls.alpha = 0f;
					playerOneControls.interactable = false;
					playerOneControls.blocksRaycasts = false;
					PlayerOneTurnOver ();
				}
				if (Time.time > roundTimer && control == 2 && playerTwoFired == false) {
					playerTwoControls.alpha = 0f;
					playerTwoControls.interactable = false;
					playerTwoControls.blocksRaycasts = false;
					PlayerTwoTurnOver ();
				}
			}

			// Shows the remaining seconds rounded to a whole number, so 12.6 s left shows 13. Once
			// either player has fired or the deadline is past, it shows 00.
			if (Time.time < roundTimer && playerOneFired == false && playerTwoFired == false) {
				timerText.text = (roundTimer - Time.time).ToString("#");
			} else {
				timerText.text = "00";
			}

		}

		//GameOver------------------------------------------------------------------------------------------------------------------

		if (TurnControl.Instance.gameOver == true) {
			if (PlayerControl.Instance.winner == 1 && playerOneId == _myParticipantId && i == 0) {
				int wins = GlobalControl.Instance.mpWins;
				wins = wins + 1;
				GlobalControl.Instance.mpWins = wins;

				Social.ReportScore(wins, "YOUR_LEADERBOARD_ID", (bool success) => {
				});
				Social.ReportProgress("YOUR_ACHIEVEMENT_ID", 100.0f, (bool success) => {
				});

				GameSave.SaveGame ();
				i++;
			}
			if (PlayerControl.Instance.winner == 2 && playerTwoId == _myParticipantId && i == 0) {
				int wins = GlobalControl.Instance.mpWins;
				wins = wins + 1;
				GlobalControl.Instance.mpWins = wins;

				Social.ReportScore(wins, "YOUR_LEADERBOARD_ID", (bool success) => {
				});
				Social.ReportProgress("YOUR_ACHIEVEMENT_ID", 100.0f, (bool success) => {
				});

				GameSave.SaveGame ();
				i++;
			}
		}

	}

	/// <summary>
	/// Invoked 1.5 s after PlayerOneTurnOver shows playerTwoNotScreen on player one's device. Only
	/// alpha is reset, because only alpha was set.
	/// </summary>
	void ClearBlueNotScreen(){
		playerTwoNotScreen.alpha = 0f;
	}
	void ClearRedNotScreen(){
		playerOneNotScreen.alpha = 0f;
	}

	//Connection-----------------------------------------------------------------------------------------------------------------
	public void BlueConnected(){
		_blueLastTimeConnected = Time.time;
	}

	public void RedConnected(){
		_redLastTimeConnected = Time.time;
	}

	//Turn Summary---------------------------------------------------------------------------------------------------------------

	public void BlueUpdateReceived(string senderID, float power, int shell)
	{
		if (senderID != _myParticipantId) {
			Invoke ("PlayerOneTurnOver", 6f); 
			opponentP1.gameObject.GetComponent<FireCannonMP> ().OpponentP1FireOnClick (power, shell);
			TurnControl.Instance.playerOneFired = true;
		}
	}

	public void RedUpdateReceived(string senderID, float power, int shell)
	{
		if (senderID != _myParticipantId) {
			Invoke ("PlayerTwoTurnOver", 6f);
			opponentP2.gameObject.GetComponent<FireCannonP2MP> ().OpponentP2FireOnClick (power, shell);
			TurnControl.Instance.playerTwoFired = true;
		}
	}

	//Game Start Summary---------------------------------------------------------------------------------------------------------

	public void BlueStartUpdateReceived(string senderID, float maxhealth, int color, int decal)
	{
		if (senderID != _myParticipantId && e == 0) {
			opponentControl.gameObject.GetComponent<LoadLevelP1MPOpponent> ().StartP1Opponent (color, decal);
			//Start Opponent TANK PrefabBased on Color and Decal
			PlayerControl.Instance.playerOneHealth = maxhealth;
			MultiplayerController.Instance.GameStartBlueReceived (TurnControl.Instance.mpTurn);
			e++;
		}
	}

	public void RedStartUpdateReceived(string senderID, float maxhealth, int color, int decal)
	{
		if (senderID != _myParticipantId && f == 0) {
			opponentControl.gameObject.GetComponent<LoadLevelP2MPOpponent> ().StartP2Opponent (color, decal);
			PlayerControlP2.Instance.playerTwoHealth = maxhealth;
			MultiplayerController.Instance.GameStartRedReceived (TurnControl.Instance.mpTurn);
			f++;
		}
	}

	//Tank Barrel Angle Summary--------------------------------------------------------------------------------------------------

	public void BlueMoveUpdateReceived(string senderID, float angle)
	{
		if (senderID != _myParticipantId) {
			TurnControl.Instance.p1BarrelAngle = angle;
		}
	}

	public void RedMoveUpdateReceived(string senderID, float angle)
	{
		if (senderID != _myParticipantId) {
			TurnControl.Instance.p2BarrelAngle = angle;
		}
	}

	//Health Summary-------------------------------------------------------------------------------------------------------------

	public void BlueHealthUpdateReceived(string senderID, float health)
	{
		if (senderID != _myParticipantId) {
			opponentP1.gameObject.GetComponent<HealthScriptMP> ().ChangeHealthP1 (health);
		}
	}

	public void RedHealthUpdateReceived(string senderID, float health)
	{
		if (senderID != _myParticipantId) {
			opponentP2.gameObject.GetComponent<HealthScriptP2MP> ().ChangeHealthP2 (health);
		}
	}

	//Tank Movement--------------------------------------------------------------------------------------------------------------

	public void BlueTankMoveUpdateReceived(string senderID, int messageNum, float x, float y, float angle)
	{
		// Out-of-order or repeated packets are dropped by the increasing message number, and so are
		// poses that come before PlayersReadyStartUp has looked the tank up; only accepted ones
		// count as a heartbeat.
		if (senderID != _myParticipantId && messageNum > _lastBlueMessageNum && opponentP1 != null) {
			opponentP1.gameObject.GetComponent<MoveMPP1> ().SetTankInformation (x, y, angle);
			_lastBlueMessageNum = messageNum;

			BlueConnected ();
		}
	}

	public void RedTankMoveUpdateReceived(string senderID, int messageNum, float x, float y, float angle)
	{
		if (senderID != _myParticipantId && messageNum > _lastRedMessageNum && opponentP2 != null) {
			opponentP2.gameObject.GetComponent<MoveMPP2> ().SetTankInformation (x, y, angle);
			_lastRedMessageNum = messageNum;

			RedConnected ();
		}
	}

	//ProjExPlosion--------------------------------------------------------------------------------------------------------------

	public void ProjUpdateReceived(string senderID, float x, float y)
	{
		if (senderID != _myParticipantId) {
		}
	}

	/// <summary>
	/// Passes the opponent's explosion position and turn number to the shell in flight.
	/// </summary>
	public void ExPosUpdateReceived(string senderID, float x, float y, int turnID)
	{
		if (senderID != _myParticipantId) {
			// Expects exactly one live object tagged "Projectile"; with none, the shell has already
			// gone and there is nothing to move.
			GameObject proj = GameObject.FindWithTag ("Projectile");
			if (proj != null) {
				proj.GetComponent<MPMissileScript> ().SetExPosData (x, y, turnID);
			}
		}
	}

	//Exlpo Pos Summary----------------------------------------------------------------------------------------------------------

	public void ExPosReceived(string senderID, int turnID)
	{
		if (senderID != _myParticipantId) {
			TurnControl.Instance.exCheck = false;
		}
	}

	//Game Start Receiver--------------------------------------------------------------------------------------------------------

	public void BlueGameStartData (string senderID, int turnID){
		if (senderID != _myParticipantId) {
			TurnControl.Instance.p1GameStartData = false;
		}
	}

	public void RedGameStartData (string senderID, int turnID){
		if (senderID != _myParticipantId) {
			TurnControl.Instance.p2GameStartData = false;
		}
	}

	//Addon Receiver-------------------------------------------------------------------------------------------------------------

	public void AddonDataReceived (string senderID, int addon){
		if (senderID != _myParticipantId) {
			if(_myParticipantId == playerOneId){
				opponentP2.gameObject.GetComponent<HealthScriptP2MP> ().shield = true;
			}else {
				opponentP1.gameObject.GetComponent<HealthScriptMP> ().shield = true;
			}
		}
	}

	//Explo Pos Checker----------------------------------------------------------------------------------------------------------

	public void CheckExPos(string senderID, float x, float y, int turnID){
		if (senderID != _myParticipantId) {
			Vector3 check1 = new Vector3 (TurnControl.Instance.exPosX, TurnControl.Instance.exPosY, 0);
			Vector3 check2 = new Vector3 (x, y, 0);

			if (check1 != check2 && TurnControl.Instance.gameOver == false) {
				messageScreen = GameObject.Find ("MessagePanel").GetComponent<CanvasGroup> ();
				messageText = GameObject.Find ("MessageText").GetComponent<Text> ();
				messageText.text = "There was a network error and the game has become desynced.";
				messageScreen.alpha = 1f;
				messageScreen.interactable = true;
				messageScreen.blocksRaycasts = true;
			}
		}
	}
		
	//Player One Stuff-----------------------------------------------------------------------------------------------------------

	public void PlayerOneFired(){
		Invoke ("PlayerOneFiredDelay", 0.16f);
		Invoke ("PlayerOneTurnOver", 5.5f);

		playerOneControls.alpha = 0f;
		playerOneControls.interactable = false;
		playerOneControls.blocksRaycasts = false;

	}


	/// <summary>
	/// Rechecks turn and identity at send time, so nothing is sent from the wrong device or after
	/// the turn has changed.
	/// </summary>
	void PlayerOneFiredDelay(){
		if (control == 1 && _myParticipantId == playerOneId) {
			power = p1power.value;
			shell = TurnControl.Instance.p1FiredWeapon;
			MultiplayerController.Instance.SendBlueUpdate (power, shell);
		}
	}

	//Player Two Stuff---------------------------------------------------------------------------------------------------------
	public void PlayerTwoFired(){

		Invoke ("PlayerTwoFiredDelay", 0.16f);
		Invoke ("PlayerTwoTurnOver", 5.5f);

		playerTwoControls.alpha = 0f;
		playerTwoControls.interactable = false;
		playerTwoControls.blocksRaycasts = false;
	}

	void PlayerTwoFiredDelay(){
		if (control == 2 && _myParticipantId == playerTwoId) {
			power = p2power.value;
			shell = TurnControl.Instance.p2FiredWeapon;

			MultiplayerController.Instance.SendRedUpdate (power, shell);
		}
	}

	//Turn Over-----------------------------------------------------------------------------------------------------------------
	void PlayerOneTurnOver(){
		
		control = 2;
		turnIndicator.sprite = red;
		TurnControl.Instance.playerTurn = 2;
		TurnControl.Instance.playerOneFired = false;
		b = 0;
		TurnControl.Instance.mpTurn = TurnControl.Instance.mpTurn + 1;

		if (_myParticipantId == playerOneId) {
			playerTwoNotScreen.alpha = 1f;
			Invoke ("ClearBlueNotScreen", 1.5f);

			roundTimer = Time.time + 30f;
		} else {
			roundTimer = Time.time + 29.2f;
		}
	}

	/// <summary>
	/// Mirror of PlayerOneTurnOver, handing the turn back to player one.
	/// </summary>
	void PlayerTwoTurnOver(){
		control = 1;
		turnIndicator.sprite = blue;
		TurnControl.Instance.playerTurn = 1;
		TurnControl.Instance.playerTwoFired = false;
		a = 0;
		TurnControl.Instance.mpTurn = TurnControl.Instance.mpTurn + 1;

		if (_myParticipantId == playerTwoId) {
			playerOneNotScreen.alpha = 1f;
			Invoke ("ClearRedNotScreen", 1.5f);

			roundTimer = Time.time + 30f;
		} else {
			roundTimer = Time.time + 29.2f;
		}
	}

	//PlayerMovement-----------------------------------------------------------------------------------------------------------

	void PlayerOneMove() {

		if (Time.time > _nextBroadCastTime) {
			angle = TurnControl.Instance.p1BarrelAngle;
			MultiplayerController.Instance.SendBlueMoveUpdate (angle);
			_nextBroadCastTime = Time.time + 0.16f;
		}
	}

	void PlayerTwoMove() {

		if (Time.time > _nextBroadCastTime) {
			angle = TurnControl.Instance.p2BarrelAngle;
			MultiplayerController.Instance.SendRedMoveUpdate (angle);
			_nextBroadCastTime = Time.time + 0.16f;
		}
	}
		
	//PlayerSetup-------------------------------------------------------------------------------------------------------------------

	void PlayersReadyStartUp(){

		if (_myParticipantId == playerOneId) {
			playerOneTank = GameObject.FindWithTag ("Player One");
			opponentP2 = GameObject.FindWithTag ("Player Two");
		}

		if (_myParticipantId == playerTwoId) {
			playerTwoTank = GameObject.FindWithTag ("Player Two");
			opponentP1 = GameObject.FindWithTag ("Player One");
		}
	}

	/// <summary>
	/// Absolute Time.time deadline for the current turn, set to now plus 30 s, or 29.2 s on the
	/// device receiving the turn.
	/// </summary>
	float roundTimer; //A period of time in seconds.
	public Text timerText;
}
