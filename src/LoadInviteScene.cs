/*
 * Restores Time.timeScale to 1, then asks MultiplayerController to start a friend match with the
 * given scene index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GooglePlayGames;

public class LoadInviteScene : MonoBehaviour {

	public void LoadInviteByIndex(int sceneIndex) {
		Time.timeScale = 1f;
		MultiplayerController.Instance.StartFriendMatch (sceneIndex);
	}
}
