using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the tutorial steps: each target must be destroyed before the next dialog shows, and the
/// fire panel locks for 3 seconds after each shot.
/// </summary>
public class TutorialControl : MonoBehaviour {
    
    //Inventory
    public GameObject inv;

    // The random spawn location
    public GameObject spawn;

    // Enemy tank
    public GameObject enemyCannon;

    // Enemy tank two
    public GameObject enemyCannon2;

    // step dialogs
    public CanvasGroup stepTwoDialog, stepFourDialog;

    // Enemy
    public GameObject enemy ;

    // player panel
    public CanvasGroup playerPanel;

    // The current step
    private int step;

    // Fired weapon check
    private bool fired;

    // Local fire time
    private float _nextShootTime;	
	private int i;
	
    void Start()
    {
        // Marks the match as campaign mode for other scripts reading TurnControl.
        TurnControl.Instance.campaign = true;
        step = 0;
        fired = false;
    }

    // Step One
    public void StepOne()
    {
        inv.GetComponent<InGameInventoryVSComp>().SetupInventory();
        // Spawn Test Target
        Instantiate(enemyCannon, spawn.transform.position, Quaternion.identity);

        // set enemy object
        enemy = GameObject.Find("TutorialEnemy(Clone)");

        // set step to 1
        step = 1;
    }

    // Step two
    void StepTwo()
    {
        // Activate step two
        stepTwoDialog.GetComponent<CanvasGroup>().alpha = 1;
        stepTwoDialog.GetComponent<CanvasGroup>().interactable = true; 
        stepTwoDialog.GetComponent<CanvasGroup>().blocksRaycasts = true;
    }

    // Step three
    public void StepThree()
    {        
        // Gives two of each advanced weapon before the inventory is rebuilt for the second target.
        PlayerControl.Instance.weapon["02-Advanced-Shell"] = 2;
        PlayerControl.Instance.weapon["03-rocket"] = 2;
        inv.GetComponent<InGameInventoryVSComp>().ResetInventory();
        // Spawn Test Target
        Instantiate(enemyCannon2, spawn.transform.position, Quaternion.identity);

        // set enemy object
        enemy = GameObject.Find("TutorialEnemy2(Clone)");

        // set step to 3
        step = 3;
    }

    // Step four
    void StepFour()
    {
        // Activate step four
        stepFourDialog.GetComponent<CanvasGroup>().alpha = 1;
        stepFourDialog.GetComponent<CanvasGroup>().interactable = true; 
        stepFourDialog.GetComponent<CanvasGroup>().blocksRaycasts = true;
    }

    public void FireButton()
    {
        fired = true;
    }

    void Update()
    {
        if(step == 1)
        {
            // Check if step should increment
            if(enemy == null)
            {
                StepTwo();

                step = 2;
            }
        }

        if(step == 3)
        {
            // Check if step should increment
            if(enemy == null)
            {
                StepFour();
                step = 4;
            }
        }
        // i stops the lock from being set again each frame while fired stays true.
        if(fired && i == 0)
        {
            playerPanel.interactable = false;
             _nextShootTime = Time.time + 3f;
            i++;
        }
        // This also runs before any shot, because _nextShootTime starts at 0.
        if (Time.time > _nextShootTime) {
            playerPanel.interactable = true;
            fired = false;
            i = 0;
        }
    }
}
