/*
 * Opens the social platform's built-in leaderboard screen through Unity's Social API.
 */
using UnityEngine;

public class LeaderBoard : MonoBehaviour {

	public void ShowLeaderBoard() {
		Social.ShowLeaderboardUI();
	}

}
