using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the player's saved HP.
/// </summary>
public class LevelSelectCurrentPlayerHp : MonoBehaviour {

	public Text currentHP;

	// Use this for initialization
	void Start () {
		int playerHP = GlobalControl.Instance.playerHP;
		currentHP.text = "" + playerHP;
	}
}
