using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades out two panels and turns off their input only after each fade ends, so they keep blocking
/// clicks while fading.
/// </summary>
public class TurnPanelClose : MonoBehaviour {

	public CanvasGroup closePanel, nonPlayerClosePanel;
	private bool fadeOut, fadeOutP2;
	// Use this for initialization
	void Start () 
	{
	fadeOut = false;
	fadeOutP2 = false;
	}
	
	/// <summary>
	/// Both panels always fade together.
	/// </summary>
	public void TransitionPanel()
	{
	fadeOut = true;
	fadeOutP2 = true;
	}
	void Update ()
	{
		
		
		if (fadeOut)
		{
			// Decrease the alpha gradually (fully hidden after 0.2 seconds)
			closePanel.alpha -= Time.deltaTime / 0.2f;
			if(closePanel.alpha <= 0) // Check if the fade has completed
			{
				closePanel.alpha = 0; //Ensure the alpha is exactly 0 on completion
                closePanel.interactable = false; //Set it to uninteractable
                closePanel.blocksRaycasts = false; // Stop it recieving raycasts
                fadeOut = false; //Cancel the Fade by setting the boolean to false
			}
		}
		
		if (fadeOutP2)
		{
			// Decrease the alpha gradually (fully hidden after 0.2 seconds)
			nonPlayerClosePanel.alpha -= Time.deltaTime / 0.2f;
			if(nonPlayerClosePanel.alpha <= 0) // Check if the fade has completed
			{
				nonPlayerClosePanel.alpha = 0; //Ensure the alpha is exactly 0 on completion
                nonPlayerClosePanel.interactable = false; //Set it to uninteractable
                nonPlayerClosePanel.blocksRaycasts = false; // Stop it recieving raycasts
                fadeOutP2 = false; //Cancel the Fade by setting the boolean to false
			}
		}
	}
}
