/*
 * Sets a world-select button's state from saved progress: locked and disabled when progress is
 * below worldID, unlocked when equal, complete when beyond.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldCheck : MonoBehaviour
{
    public int worldID;
    public Image status;
    public Sprite locked, unlocked, complete;

    void Start()
    {
        int worldProgression = GlobalControl.Instance.currentWorld;
        // Example: with currentWorld 2, world 3 is locked, world 2 is unlocked and world 1 shows
        // complete.
        if (worldProgression < worldID)
        {
            gameObject.GetComponent<Button>().interactable = false;
            status.GetComponent<Image>().sprite = locked;
        }
        else if (worldProgression == worldID)
        {
            gameObject.GetComponent<Button>().interactable = true;
            status.GetComponent<Image>().sprite = unlocked;
        }
        else if (worldProgression > worldID)
        {
            gameObject.GetComponent<Button>().interactable = true;
            status.GetComponent<Image>().sprite = complete;
        }
    }

}
