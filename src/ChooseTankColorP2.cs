/*
 * Runs the second player's tank color picker, with the same logic as ChooseTankColor. Start finds
 * ten check marks whose names end in P2. Each SavePlayerColor method writes a code from 1 (black)
 * to 10 (pink) into PlayerControlP2.Instance.tankColor and leaves only its own check visible. The
 * P2 names make GameObject.Find resolve to this player's checks rather than the first player's, so
 * both pickers can sit in one scene without touching each other's marks. Start must run before any
 * save call, because the save methods use the image fields it fills.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ChooseTankColorP2 : MonoBehaviour {

    public float tankColor;

    /// <summary>
    /// These are the second player's check-mark images. Each one's object must carry a CanvasGroup,
    /// since visibility is switched through that component and not through the Image itself.
    /// </summary>
    private Image black;
    private Image red;
    private Image green;
    private Image blue;
    private Image yellow;
    private Image grey;
    private Image white;
    private Image purple;
    private Image orange;
    private Image pink;

    /// <summary>
    /// The lookups use the P2 names. If an object is inactive or named differently, Find returns
    /// null and the chained GetComponent throws, so the fields after it stay unassigned.
    /// </summary>
    void Start()
    {
        black = GameObject.Find("BlackCheckP2").GetComponent<Image>();
        red = GameObject.Find("RedCheckP2").GetComponent<Image>();
        green = GameObject.Find("GreenCheckP2").GetComponent<Image>();
        blue = GameObject.Find("BlueCheckP2").GetComponent<Image>();
        yellow = GameObject.Find("YellowCheckP2").GetComponent<Image>();
        grey = GameObject.Find("GreyCheckP2").GetComponent<Image>();
        white = GameObject.Find("WhiteCheckP2").GetComponent<Image>();
        purple = GameObject.Find("PurpleCheckP2").GetComponent<Image>();
        orange = GameObject.Find("OrangeCheckP2").GetComponent<Image>();
        pink = GameObject.Find("PinkCheckP2").GetComponent<Image>();
    }

    /// <summary>
    /// Code 1. Each save method sets the code first and then writes all ten alphas: its own check
    /// gets 1 and the others get 0. That full rewrite is what keeps one check visible, whatever was
    /// chosen before.
    /// </summary>
    public void SavePlayerColorBlack()
    {
        // This writes to PlayerControlP2.Instance and not PlayerControl.Instance, so the first
        // player's color is unaffected. A null instance here throws before any alpha changes.
        PlayerControlP2.Instance.tankColor = 1;
        // Only alpha changes. The interactable and blocksRaycasts settings of the checks are left
        // as they were.
        black.GetComponent<CanvasGroup>().alpha = 1;
        red.GetComponent<CanvasGroup>().alpha = 0;
        green.GetComponent<CanvasGroup>().alpha = 0;
        blue.GetComponent<CanvasGroup>().alpha = 0;
        yellow.GetComponent<CanvasGroup>().alpha = 0;
        grey.GetComponent<CanvasGroup>().alpha = 0;
        white.GetComponent<CanvasGroup>().alpha = 0;
        purple.GetComponent<CanvasGroup>().alpha = 0;
        orange.GetComponent<CanvasGroup>().alpha = 0;
        pink.GetComponent<CanvasGroup>().alpha = 0;
    }

    /// <summary>
    /// Code 2: only the red check is shown.
    /// </summary>
    public void SavePlayerColorRed()
    {
        PlayerControlP2.Instance.tankColor = 2;
        black.GetComponent<CanvasGroup>().alpha = 0;
        red.GetComponent<CanvasGroup>().alpha = 1;
        green.GetComponent<CanvasGroup>().alpha = 0;
        blue.GetComponent<CanvasGroup>().alpha = 0;
        yellow.GetComponent<CanvasGroup>().alpha = 0;
        grey.GetComponent<CanvasGroup>().alpha = 0;
        white.GetComponent<CanvasGroup>().alpha = 0;
        purple.GetComponent<CanvasGroup>().alpha = 0;
        orange.GetComponent<CanvasGroup>().alpha = 0;
        pink.GetComponent<CanvasGroup>().alpha = 0;

    }
    /// <summary>
    /// Code 3. For example, calling SavePlayerColorBlue and then this method moves the stored code
    /// from 4 to 3, hides the blue check and shows the green check.
    /// </summary>
    public void SavePlayerColorGreen()
    {
        PlayerControlP2.Instance.tankColor = 3;
        black.GetComponent<CanvasGroup>().alpha = 0;
        red.GetComponent<CanvasGroup>().alpha = 0;
        green.GetComponent<CanvasGroup>().alpha = 1;
        blue.GetComponent<CanvasGroup>().alpha = 0;
        yellow.GetComponent<CanvasGroup>().alpha = 0;
        grey.GetComponent<CanvasGroup>().alpha = 0;
        white.GetComponent<CanvasGroup>().alpha = 0;
        purple.GetComponent<CanvasGroup>().alpha = 0;
        orange.GetComponent<CanvasGroup>().alpha = 0;
        pink.GetComponent<CanvasGroup>().alpha = 0;
    }
    /// <summary>
    /// Code 4: only the blue check is shown.
    /// </summary>
    public void SavePlayerColorBlue()
    {
        PlayerControlP2.Instance.tankColor = 4;
        black.GetComponent<CanvasGroup>().alpha = 0;
        red.GetComponent<CanvasGroup>().alpha = 0;
        green.GetComponent<CanvasGroup>().alpha = 0;
        blue.GetComponent<CanvasGroup>().alpha = 1;
        yellow.GetComponent<CanvasGroup>().alpha = 0;
        grey.GetComponent<CanvasGroup>().alpha = 0;
        white.GetComponent<CanvasGroup>().alpha = 0;
        purple.GetComponent<CanvasGroup>().alpha = 0;
        orange.GetComponent<CanvasGroup>().alpha = 0;
        pink.GetComponent<CanvasGroup>().alpha = 0;
    }

    /// <summary>
    /// Code 5: only the yellow check is shown.
    /// </summary>
    public void SavePlayerColorYellow()
    {
        PlayerControlP2.Instance.tankColor = 5;
        black.GetComponent<CanvasGroup>().alpha = 0;
        red.GetComponent<CanvasGroup>().alpha = 0;
        green.GetComponent<CanvasGroup>().alpha = 0;
        blue.GetComponent<CanvasGroup>().alpha = 0;
        yellow.GetComponent<CanvasGroup>().alpha = 1;
        grey.GetComponent<CanvasGroup>().alpha = 0;
        white.GetComponent<CanvasGroup>().alpha = 0;
        purple.GetComponent<CanvasGroup>().alpha = 0;
        orange.GetComponent<CanvasGroup>().alpha = 0;
        pink.GetComponent<CanvasGroup>().alpha = 0;
    }

    /// <summary>
    /// Code 6: only the grey check is shown.
    /// </summary>
    public void SavePlayerColorGrey()
    {
        PlayerControlP2.Instance.tankColor = 6;
        black.GetComponent<CanvasGroup>().alpha = 0;
        red.GetComponent<CanvasGroup>().alpha = 0;
        green.GetComponent<CanvasGroup>().alpha = 0;
        blue.GetComponent<CanvasGroup>().alpha = 0;
        yellow.GetComponent<CanvasGroup>().alpha = 0;
        grey.GetComponent<CanvasGroup>().alpha = 1;
        white.GetComponent<CanvasGroup>().alpha = 0;
        purple.GetComponent<CanvasGroup>().alpha = 0;
        orange.GetComponent<CanvasGroup>().alpha = 0;
        pink.GetComponent<CanvasGroup>().alpha = 0;
    }
    /// <summary>
    /// Code 7: only the white check is shown.
    /// </summary>
    public void SavePlayerColorWhite()
    {
        PlayerControlP2.Instance.tankColor = 7;
        black.GetComponent<CanvasGroup>().alpha = 0;
        red.GetComponent<CanvasGroup>().alpha = 0;
        green.GetComponent<CanvasGroup>().alpha = 0;
        blue.GetComponent<CanvasGroup>().alpha = 0;
        yellow.GetComponent<CanvasGroup>().alpha = 0;
        grey.GetComponent<CanvasGroup>().alpha = 0;
        white.GetComponent<CanvasGroup>().alpha = 1;
        purple.GetComponent<CanvasGroup>().alpha = 0;
        orange.GetComponent<CanvasGroup>().alpha = 0;
        pink.GetComponent<CanvasGroup>().alpha = 0;
    }
    /// <summary>
    /// Code 8: only the purple check is shown.
    /// </summary>
    public void SavePlayerColorPurple()
    {
        PlayerControlP2.Instance.tankColor = 8;
        black.GetComponent<CanvasGroup>().alpha = 0;
        red.GetComponent<CanvasGroup>().alpha = 0;
        green.GetComponent<CanvasGroup>().alpha = 0;
        blue.GetComponent<CanvasGroup>().alpha = 0;
        yellow.GetComponent<CanvasGroup>().alpha = 0;
        grey.GetComponent<CanvasGroup>().alpha = 0;
        white.GetComponent<CanvasGroup>().alpha = 0;
        purple.GetComponent<CanvasGroup>().alpha = 1;
        orange.GetComponent<CanvasGroup>().alpha = 0;
        pink.GetComponent<CanvasGroup>().alpha = 0;
    }
    /// <summary>
    /// Code 9: only the orange check is shown.
    /// </summary>
    public void SavePlayerColorOrange()
    {
        PlayerControlP2.Instance.tankColor = 9;
        black.GetComponent<CanvasGroup>().alpha = 0;
        red.GetComponent<CanvasGroup>().alpha = 0;
        green.GetComponent<CanvasGroup>().alpha = 0;
        blue.GetComponent<CanvasGroup>().alpha = 0;
        yellow.GetComponent<CanvasGroup>().alpha = 0;
        grey.GetComponent<CanvasGroup>().alpha = 0;
        white.GetComponent<CanvasGroup>().alpha = 0;
        purple.GetComponent<CanvasGroup>().alpha = 0;
        orange.GetComponent<CanvasGroup>().alpha = 1;
        pink.GetComponent<CanvasGroup>().alpha = 0;
    }
    /// <summary>
    /// Code 10, the top of the range: only the pink check is shown.
    /// </summary>
    public void SavePlayerColorPink()
    {
        // Any change to the color codes here also has to be made in ChooseTankColor if both
        // players should use the same numbering.
        PlayerControlP2.Instance.tankColor = 10;
        black.GetComponent<CanvasGroup>().alpha = 0;
        red.GetComponent<CanvasGroup>().alpha = 0;
        green.GetComponent<CanvasGroup>().alpha = 0;
        blue.GetComponent<CanvasGroup>().alpha = 0;
        yellow.GetComponent<CanvasGroup>().alpha = 0;
        grey.GetComponent<CanvasGroup>().alpha = 0;
        white.GetComponent<CanvasGroup>().alpha = 0;
        purple.GetComponent<CanvasGroup>().alpha = 0;
        orange.GetComponent<CanvasGroup>().alpha = 0;
        pink.GetComponent<CanvasGroup>().alpha = 1;
    }
}
