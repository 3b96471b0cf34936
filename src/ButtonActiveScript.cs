/*
 * Keeps a weapon button in step with the player's weapon counts every frame. It clicks the button
 * automatically when it scrolls within 20 units vertically of the PositionCompare object, and the
 * flag a stops repeat clicks until the button moves away again.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonActiveScript : MonoBehaviour
{
    public string buttonName;
    public GameObject comparePoistion;
    public bool a;
    public float bttnPosition;
    public float difference;
    public Image inactive;

    // Start is called before the first frame update
    void Start()
    {
        comparePoistion = GameObject.Find("PositionCompare"); 
    }

    // Update is called once per frame
    void Update()
    {

        // The basic shell skips the count check, so its button keeps whatever state the scene
        // gives it.
        if(buttonName != "01-Basic Shell")
        {
        int value = PlayerControl.Instance.weapon[buttonName];
        // A count of zero disables the button and shows the inactive overlay; any positive count
        // does the reverse.
        if(value == 0)
        {
            GetComponent<Button>().interactable = false;
                inactive.GetComponent<CanvasGroup>().alpha = 1;
        }
        if(value > 0)
        {
            GetComponent<Button>().interactable = true;
                inactive.GetComponent<CanvasGroup>().alpha = 0;
            }
        }

        bttnPosition = GetComponent<RectTransform>().position.y;
        difference = bttnPosition - comparePoistion.GetComponent<RectTransform>().position.y;

        // Example: a difference of -15, with the button usable and a false, fires onClick once.
        if(Mathf.Abs(difference) <= 20 && GetComponent<Button>().interactable == true && a == false)
        {
            GetComponent<Button>().onClick.Invoke();
            a = true;
        }
        // The button fires again only after the gap reaches 21; gaps between 20 and 21 leave a
        // unchanged.
        if(Mathf.Abs(difference) >= 21)
        {
            a = false;
        }
        

    }
}
