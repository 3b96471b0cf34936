using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shared match state read by other scripts through Instance.
/// </summary>
public class TurnControl : MonoBehaviour
{
    public static TurnControl Instance;//Singleton

    public string playerOneID;
    public string playerTwoID;

    // Player One and Player Two Fired
    public bool playerOneFired, playerTwoFired;

    //Whos turn it is
    public float playerTurn;

    // Set the players number 1 or 2
    public int playerNumber;

    // Player One and Player Two barrel angle
    public float p1BarrelAngle;
    public float p2BarrelAngle;

    // Player One and Two Power Amount
    public float p1Power;
    public float p2Power;

    // Player One and Two Fired Weapon
    public int p1FiredWeapon;
    public int p2FiredWeapon;

    // Player one and two both ready
    public bool playerOneReady, playerTwoReady, playersReady;

    // Player two's angle when shooting
    public float enemyAngle;

    // Check which way the player is moving
    public bool moveLeft, moveRight;

    // Check the game mode
    public bool multiplayer, vsPC, campaign, hotSeat;

    // Game over bools
    public bool gameOver;
    
    public bool gameOverDeath;

    // Enemy disrupted bool
    public bool enemyDisrupted;

    // Player one and Player two's tank is alive boolean
    public bool playerOneAlive, playerTwoAlive;

    // PlayerColors
    public int color, color2, decal, decal2;

    // Explosion Variables
    public float exPosX, exPosY;
    public int exPosId;
    public bool exCheck;

    // Multiplayer Turn (1 - 0   |   2 - 0    |    1 - 1    |    2 - 1    |   Means game has started)
    public int mpTurn;

    // Player Max health
    public float p1MaxHealth, p2MaxHealth;

    // If player data is sent from the other player
    public bool p1GameStartData, p2GameStartData;

    //Track vs PC round
    public int vsPcRound;
    
    void Awake() // Initiate variables
    {
        // A second instance does not replace the first, but it still resets its own fields below.
        if (Instance == null) {Instance = this;}
		
        // Turn, ready, alive and game-over state start fresh each time this component wakes.
        playerTurn =  0f;

        playerOneReady = false;
        playerTwoReady = false;

        gameOver = false;
        gameOverDeath = false;

        playerOneAlive = true;
        playerTwoAlive = true;
		
		exCheck = false;

        p1GameStartData = false;
        p2GameStartData = false;

        // Set Default Colors for both players
        color = 1;
        color2 = 1;

        decal = 0;
        decal2 = 0;
    }
}
