/*
 * Plays the splash fade when GlobalControl.splashPlayed is 0 and then sets it to 1; otherwise it
 * hides the splash panel at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadMain : MonoBehaviour
{
    public CanvasGroup splashPanel;
    public Image fadeCover;
    public Image fadeOverlay;
    public Image blackBg;
    public float fadeDuration;


    // Use this for initialization
    void Start()
    {
        if (GlobalControl.Instance.splashPlayed == 0) {
            FadeIn ();
            // The overlay and background start fading 2.75 seconds after the cover does; FadeOut
            // is invoked by name, so renaming it breaks this call.
            Invoke ("FadeOut", 2.75f);
            GlobalControl.Instance.splashPlayed = 1;
        } else {
            // Alpha 0 with input turned off hides the panel and lets clicks reach the UI behind
            // it.
            splashPanel.GetComponent<CanvasGroup>().interactable = false;
            splashPanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
            splashPanel.GetComponent<CanvasGroup>().alpha = 0;
        }
    }

    void FadeIn()
    {
        fadeCover.CrossFadeAlpha(0, fadeDuration, true);
    }

    void FadeOut()
    {
        fadeOverlay.CrossFadeAlpha(0, fadeDuration, true);
        blackBg.CrossFadeAlpha(0, fadeDuration, true);
        // Input is released as soon as the fade starts, not when it ends.
        splashPanel.GetComponent<CanvasGroup>().interactable = false;
        splashPanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
    }
}
