/*
 * Shows shootTime divided by ten as seconds. For example, 25 gives "2.5 s", while 0 gives only "
 * s" because "#" placeholders print no zero digits.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectReloadTime: MonoBehaviour {

	public Text currentTime;

	void Start () {
		float convertTime = GlobalControl.Instance.shootTime / 10f;
		currentTime.text = convertTime.ToString("#.# s");
	}
}
