using UnityEngine;

/// <summary>
/// Fades one panel in and two out together over 0.2 seconds.
/// </summary>
public class TriPanelTransition : MonoBehaviour {

	public CanvasGroup openPanel, closePanel, closePanel2;
	private bool fadeIn, fadeOut, fadeOut2;
	
	public void TransitionPanel()
	{
		fadeIn = true;
		fadeOut = true;
		fadeOut2 = true;
		// Input is switched at the start rather than at the end of the fade, so the closing panels
		// stop taking clicks at once.
		closePanel.GetComponent<CanvasGroup>().interactable = false; // Make the close panel uninteractable
        closePanel.GetComponent<CanvasGroup>().blocksRaycasts = false; // Stops it recieving raycasts
		closePanel2.GetComponent<CanvasGroup>().interactable = false; // Make the close panel uninteractable
        closePanel2.GetComponent<CanvasGroup>().blocksRaycasts = false; // Stops it recieving raycasts
		openPanel.GetComponent<CanvasGroup>().interactable = true; // Make the open panel interactable
        openPanel.GetComponent<CanvasGroup>().blocksRaycasts = true; // Open panel can now recieve raycasts
	}
	
	/// <summary>
	/// Clears the flags so nothing fades until TransitionPanel is called.
	/// </summary>
	void Start()
	{
		fadeIn = false;
		fadeOut = false;
		fadeOut2 = false;
	}
	
	/// <summary>
	/// The three fades run on their own, each stopping when its panel reaches its limit.
	/// </summary>
	void Update ()
	{
		if (fadeIn)
		{
			// Increase the alpha gradually (fully visible after 0.2 seconds)
			openPanel.GetComponent<CanvasGroup>().alpha += Time.deltaTime / 0.2f;
			if(openPanel.GetComponent<CanvasGroup>().alpha >= 1) // Check if the fade has completed
			{
				openPanel.GetComponent<CanvasGroup>().alpha = 1; //Ensure the alpha is exactly 1 on completion
                fadeIn = false; //Cancel the Fade by setting the boolean to false
			}
		}
		
		if (fadeOut)
		{
			// Decrease the alpha gradually (fully hidden after 0.2 seconds)
			closePanel.GetComponent<CanvasGroup>().alpha -= Time.deltaTime / 0.2f;
			if(closePanel.GetComponent<CanvasGroup>().alpha <= 0) // Check if the fade has completed
			{
				closePanel.GetComponent<CanvasGroup>().alpha = 0; //Ensure the alpha is exactly 0 on completion
                fadeOut = false; //Cancel the Fade by setting the boolean to false
			}
		}
		
		if (fadeOut2)
		{
			// Decrease the alpha gradually (fully hidden after 0.2 seconds)
			closePanel2.GetComponent<CanvasGroup>().alpha -= Time.deltaTime / 0.2f;
			if(closePanel2.GetComponent<CanvasGroup>().alpha <= 0) // Check if the fade has completed
			{
				closePanel2.GetComponent<CanvasGroup>().alpha = 0; //Ensure the alpha is exactly 0 on completion
                fadeOut2 = false; //Cancel the Fade by setting the boolean to false
			}
		}
	}
}
