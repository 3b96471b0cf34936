/*
 * Moves saved progress to nextLevel and saves only when progress has not gone past this level, so
 * replaying a lower level leaves it unchanged.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelEndCheck : MonoBehaviour {

	public int levelID;
	public int nextLevel;

	public void SetLevelStatus () {
		int currentLevel = GlobalControl.Instance.currentLevel;
		if (currentLevel <= levelID) {
			GlobalControl.Instance.currentLevel = nextLevel;
			GameSave.SaveGame ();
		}

	}

}
