/*
 * Runs a tank color picker for one player. Start finds ten check-mark images in the scene by name.
 * Each SavePlayerColor method writes a numeric color code into PlayerControl.Instance.tankColor
 * and shows only the matching check mark. The codes run from 1 for black to 10 for pink, in the
 * order the methods appear. Which color is marked as chosen is held only in the CanvasGroup alpha
 * of each check, so after any save call exactly one check is visible. Start must run before any
 * save method, because the save methods read the image fields that Start fills.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ChooseTankColor : MonoBehaviour {
    
    public float tankColor;

    /// <summary>
    /// These are the check-mark images, one per color. Each object must also carry a CanvasGroup,
    /// which the save methods fetch from that same object to show or hide it.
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
    /// Each check object is looked up by its exact scene name. GameObject.Find only returns active
    /// objects, so a renamed or inactive check makes Find return null. The GetComponent call on
    /// that null then throws, and the lookups after it never run.
    /// </summary>
    void Start()
    {
        black = GameObject.Find("BlackCheck").GetComponent<Image>();
        red = GameObject.Find("RedCheck").GetComponent<Image>();
        green = GameObject.Find("GreenCheck").GetComponent<Image>();
        blue = GameObject.Find("BlueCheck").GetComponent<Image>();
        yellow = GameObject.Find("YellowCheck").GetComponent<Image>();
        grey = GameObject.Find("GreyCheck").GetComponent<Image>();
        white = GameObject.Find("WhiteCheck").GetComponent<Image>();
        purple = GameObject.Find("PurpleCheck").GetComponent<Image>();
        orange = GameObject.Find("OrangeCheck").GetComponent<Image>();
        pink = GameObject.Find("PinkCheck").GetComponent<Image>();
    }

    /// <summary>
    /// Code 1. Every save method follows the same pattern. It sets the code, then writes an alpha
    /// to all ten checks: 1 for its own check and 0 for the rest. This clears the previous choice
    /// whatever it was.
    /// </summary>
    public void SavePlayerColorBlack()
    {
        // PlayerControl.Instance is read when the method is called. If it is null at that moment,
        // this line throws before any check alpha changes.
        PlayerControl.Instance.tankColor = 1;
        // Setting alpha only changes visibility. The hidden checks keep whatever interactable and
        // blocksRaycasts settings they already had.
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
    /// Code 2: the red check is shown and the other nine are hidden.
    /// </summary>
    public void SavePlayerColorRed()
    {
        PlayerControl.Instance.tankColor = 2;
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
    /// Code 3. For example, calling SavePlayerColorRed and then this method moves tankColor from 2
    /// to 3, red's alpha from 1 to 0, and green's alpha from 0 to 1.
    /// </summary>
    public void SavePlayerColorGreen()
    {
        PlayerControl.Instance.tankColor = 3;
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
        PlayerControl.Instance.tankColor = 4;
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
        PlayerControl.Instance.tankColor = 5;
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
        PlayerControl.Instance.tankColor = 6;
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
        PlayerControl.Instance.tankColor = 7;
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
        PlayerControl.Instance.tankColor = 8;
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
        PlayerControl.Instance.tankColor = 9;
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
    /// Code 10, the highest code: only the pink check is shown.
    /// </summary>
    public void SavePlayerColorPink()
    {
        // Adding a color takes a new method, a new field and a lookup in Start. Every existing
        // method also needs one more alpha line set to 0, or two checks could be visible at once.
        PlayerControl.Instance.tankColor = 10;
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
