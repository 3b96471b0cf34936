/*
 * Shows or hides a debug panel through its CanvasGroup, and the open flag records which state was
 * last set.
 */
using UnityEngine;

public class DeBugMP : MonoBehaviour {
    public CanvasGroup debugPanel;

    private bool open;

	void Start ()
    {

        open = false;
    }

    /// <summary>
    /// Each call flips the state. Because Start sets open to false, the first call shows the panel.
    /// </summary>
    public void TogglePanel()
    {
        if (open == false)
        {
            debugPanel.GetComponent<CanvasGroup>().alpha = 1;
            debugPanel.GetComponent<CanvasGroup>().interactable = true;
            debugPanel.GetComponent<CanvasGroup>().blocksRaycasts = true;
            open = true;
        }
        else
        {
            debugPanel.GetComponent<CanvasGroup>().alpha = 0;
            debugPanel.GetComponent<CanvasGroup>().interactable = false;
            debugPanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
            open = false;
        }
    }

}
