/*
 * Once TurnControl reports game over, waits two seconds and then shows levelComplete by making its
 * CanvasGroup visible, interactive and raycast-blocking.
 */
using UnityEngine;

public class LevelEnd : MonoBehaviour {
	public GameObject levelComplete;

	// Update is called once per frame
	void Update () {
		if (TurnControl.Instance.gameOver) {
			Invoke ("ShowEnd", 2);
		}
	}

	public void ShowEnd() {
		levelComplete.GetComponent<CanvasGroup>().alpha = 1f;
		levelComplete.GetComponent<CanvasGroup>().interactable = true;
		levelComplete.GetComponent<CanvasGroup>().blocksRaycasts = true;
	}
}
