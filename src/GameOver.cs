/*
 * Checks PlayerControl.winner every frame. A winner of 1 shows the blue sprite and 2 shows the red
 * one. Either case marks TurnControl.gameOver and calls GameFinished after 2 seconds to reveal
 * this object's panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOver : MonoBehaviour {

    public Image winnerImage;
    public Sprite redSprite;
    public Sprite blueSprite;

    void Update () {

        if(PlayerControl.Instance.winner == 1)
        {
            winnerImage.sprite = blueSprite;
            TurnControl.Instance.gameOver = true;
            Invoke("GameFinished", 2.0f);
        }

        if (PlayerControl.Instance.winner == 2)
        {
            winnerImage.sprite = redSprite;
            TurnControl.Instance.gameOver = true;
            Invoke("GameFinished", 2.0f);
        }
    }

    void GameFinished()
    {
        // Shows the panel and lets it take clicks.
        GetComponent<CanvasGroup>().alpha = 1.0f;
        GetComponent<CanvasGroup>().interactable = true;
        GetComponent<CanvasGroup>().blocksRaycasts = true;
    }


}
