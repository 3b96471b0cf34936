using UnityEngine;

/// <summary>
/// Passes the turn in matches against the computer and in hot seat, on the TurnControl object as
/// PlayerTurnControlScriptMP does online: a side's shot ends its turn 5.5 s later, then the other
/// side plays, and only the side whose turn it is sees its controls.
/// </summary>
public class PlayerTurnControlScript : MonoBehaviour {

	public CanvasGroup playerOneControls;
	public CanvasGroup playerTwoControls;
	private bool turnPassing;

	void Start () {
		TurnControl.Instance.playerTurn = 1;
	}

	void Update () {
		if (TurnControl.Instance.gameOver == false) {
			float control = TurnControl.Instance.playerTurn;
			// Shells aim at the side opposite the player whose turn it is.
			TurnControl.Instance.playerNumber = (int)control;

			if (control == 1 && TurnControl.Instance.playerOneFired == true && turnPassing == false) {
				Invoke ("PlayerOneTurnOver", 5.5f);
				turnPassing = true;
			}
			if (control == 2 && TurnControl.Instance.playerTwoFired == true && turnPassing == false) {
				Invoke ("PlayerTwoTurnOver", 5.5f);
				turnPassing = true;
			}

			ShowControls (playerOneControls, control == 1 && TurnControl.Instance.playerOneFired == false);
			ShowControls (playerTwoControls, control == 2 && TurnControl.Instance.playerTwoFired == false);
		}
	}

	void PlayerOneTurnOver () {
		TurnControl.Instance.playerTurn = 2;
		TurnControl.Instance.playerOneFired = false;
		turnPassing = false;
	}

	void PlayerTwoTurnOver () {
		TurnControl.Instance.playerTurn = 1;
		TurnControl.Instance.playerTwoFired = false;
		// A round is over once both sides have had their turn.
		TurnControl.Instance.vsPcRound = TurnControl.Instance.vsPcRound + 1;
		turnPassing = false;
	}

	void ShowControls (CanvasGroup controls, bool show) {
		if (controls != null) {
			controls.alpha = show ? 1f : 0f;
			controls.interactable = show;
			controls.blocksRaycasts = show;
		}
	}
}
