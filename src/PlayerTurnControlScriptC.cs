using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The campaign player's reload, on the TurnControl object: after a shot the fire button waits
/// GlobalControl.shootTime tenths of a second; haste halves the wait for 5 s; a disrupting hit
/// restarts it.
/// </summary>
public class PlayerTurnControlScriptC : MonoBehaviour {

	public bool disrupted;
	public bool haste;
	private Button fireButton;
	private float _nextShootTime;
	private float _hasteEnd;
	private bool _hasteStart;

	void Start () {
		fireButton = GameObject.Find ("FireButton").GetComponent<Button> ();
	}

	void Update () {
		// Haste runs for 5 s from the frame it is switched on.
		if (haste == true && _hasteStart == false) {
			_hasteEnd = Time.time + 5f;
			_hasteStart = true;
		}
		if (haste == true && Time.time >= _hasteEnd) {
			haste = false;
			_hasteStart = false;
		}
		float reload = GlobalControl.Instance.shootTime / 10f;
		if (haste == true) {
			reload = reload / 2f;
		}
		if (TurnControl.Instance.playerOneFired == true) {
			TurnControl.Instance.playerOneFired = false;
			_nextShootTime = Time.time + reload;
		}
		if (disrupted == true) {
			disrupted = false;
			_nextShootTime = Time.time + reload;
		}
		fireButton.interactable = Time.time >= _nextShootTime;
	}
}
