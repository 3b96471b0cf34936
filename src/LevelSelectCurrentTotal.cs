/*
 * Writes the saved wealth from GlobalControl into the text with a dollar sign when the scene
 * starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectCurrentTotal : MonoBehaviour {

	public Text currentTotal;

	// Use this for initialization
	void Start () {
		int wealth = GlobalControl.Instance.wealth;
		currentTotal.text = "$" + wealth;
	}
}
