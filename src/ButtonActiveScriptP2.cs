/*
 * Does the second player's version of the weapon-button sync. It enables or greys out the button
 * from PlayerControlP2's weapon counts and auto-clicks it when it comes within 20 units vertically
 * of PositionCompareP2. The flag a prevents a second click until the button has moved at least 21
 * units away.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonActiveScriptP2 : MonoBehaviour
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
        comparePoistion = GameObject.Find("PositionCompareP2"); 
    }

    // Update is called once per frame
    void Update()
    {

        // The basic shell is exempt, so its button is never disabled here.
        if(buttonName != "01-Basic Shell")
        {
        int value = PlayerControlP2.Instance.weaponP2[buttonName];
        // Zero hides the button behind the inactive overlay and blocks clicks; more than zero
        // re-enables it.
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

        // Example: a button 12 units above the marker, usable, with a false, is clicked once, and
        // a is set so later frames do nothing.
        if(Mathf.Abs(difference) <= 20 && GetComponent<Button>().interactable == true && a == false)
        {
            GetComponent<Button>().onClick.Invoke();
            a = true;
        }
        // Resets the latch once the button is 21 or more away; 20 to 21 keeps the current state.
        if(Mathf.Abs(difference) >= 21)
        {
            a = false;
        }
        

    }
}
