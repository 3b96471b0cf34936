/*
 * Button handlers that pass an invite's accept or decline to MultiplayerController.
 */
using UnityEngine;

public class MPInviteBtns : MonoBehaviour {

	public void AcceptInvite(){
		MultiplayerController.Instance.AcceptPlayerInvite();
	}

	public void DeclineInvite(){
		MultiplayerController.Instance.DeclinePlayerInvite ();
	}
}
