using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the saved player HP, or 0 if none is saved.
/// </summary>
public class LevelSelectCurrentPlayerHp : MonoBehaviour {

	public Text currentHP;

	// Use this for initialization
	void Start () {
		int currentLevel = PlayerPrefs.GetInt ("PlayerHP");
		currentHP.text = string.Empty + currentLevel;
	}
}
