/*
 * Leaves the current Google Play Games real-time multiplayer room when called.
 */
using UnityEngine;
using GooglePlayGames;

public class LeaveMatchMaking : MonoBehaviour {
	public void ExitMatchMaking() {
		PlayGamesPlatform.Instance.RealTime.LeaveRoom ();
	}
}
