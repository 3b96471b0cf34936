/*
 * Button handler that asks MultiplayerController to leave the current game.
 */
using UnityEngine;

public class ExitMpGame : MonoBehaviour
{
    public void ExitGame()
    {
        MultiplayerController.Instance.LeaveGame();
    }
}
