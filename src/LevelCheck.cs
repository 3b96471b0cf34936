/*
 * Sets a level button from saved progress. Levels above currentLevel are locked and not clickable,
 * the current level is unlocked, and lower levels show as complete. Example: with currentLevel 3,
 * levelID 2 shows complete and levelID 4 is locked.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelCheck : MonoBehaviour {

	public int levelID;

	public Image status;
	public Sprite locked;
	public Sprite unlocked;
	public Sprite complete;

	// Use this for initialization
	void Start () {
		int currentLevel = GlobalControl.Instance.currentLevel;
		if (currentLevel < levelID) {
			GetComponent<Button> ().interactable = false;
			status.GetComponent<Image> ().sprite = locked;
		} else if (currentLevel == levelID) {
			GetComponent<Button> ().interactable = true;
			status.GetComponent<Image> ().sprite = unlocked;
		} else if (currentLevel > levelID) {
			GetComponent<Button> ().interactable = true;
			status.GetComponent<Image> ().sprite = complete;
		} 
	}
}
