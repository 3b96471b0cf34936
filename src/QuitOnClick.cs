using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

//	this script can be used to quit the game when pressing the quit button
//	with any mouse button, tap or click

//	just add the script to the quit-button object

public class QuitOnClick : MonoBehaviour
{
	/// <summary>
	/// Has no effect in the editor; only builds exit.
	/// </summary>
	public void Quite () {
		Application.Quit ();
	}
}
