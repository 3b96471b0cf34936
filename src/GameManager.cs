/*
 * Sets up the menu scene. It shows the first-run panel unless PlayerPrefs "Tutorial" is 1, and
 * copies the saved purchase arrays onto the paint-scheme and decal prefabs' purchased flags. It
 * also shows the gold total on two labels. Separately, the static Fclicked event lets other code
 * subscribe, and triggerFclicked raises it.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using GooglePlayGames;

public class GameManager : MonoBehaviour
{
    public delegate void GameEvent();
    /// <summary>
    /// Static, so subscribers belong to the class, not to any one GameManager instance.
    /// </summary>
    public static event GameEvent Fclicked;

    public CanvasGroup firstRunPanel;
    public Text gold;
    public Text gold2;

    public static void triggerFclicked()
    {
        // Only execute if the event has any subscribers
        if (Fclicked != null)
            Fclicked();
    }

    // Use this for initialization
    void Start()
    {
        // GetInt returns 0 for a missing key, so a first run shows the panel.
        int tutorial = PlayerPrefs.GetInt("Tutorial");

        if (tutorial != 1)
        {
            firstRunPanel.GetComponent<CanvasGroup>().alpha = 1.0f;
            firstRunPanel.GetComponent<CanvasGroup>().interactable = true;
            firstRunPanel.GetComponent<CanvasGroup>().blocksRaycasts = true;
        }

        int[] paintPurchases = pSave.LoadPurchases();
        GameObject[] paintPrefabs = Resources.LoadAll<GameObject>("Prefab/PaintSchemes");

        // Purchase entries line up by index with the LoadAll order; purchases [1, 0] over two
        // prefabs mark the first purchased and the second not. When the lengths differ, the flags
        // are left as they were.
        if (paintPurchases.Length == paintPrefabs.Length)
        {
            int i = 0;

            foreach (GameObject paint in paintPrefabs)
            {
                PaintDetails pDetail = paint.GetComponent<PaintDetails>();

                if (paintPurchases[i] == 1)
                {
                    pDetail.purchased = true;
                }
                else
                {
                    pDetail.purchased = false;
                }
                i++;
            }
        }

        int[] decalPurchases = dSave.LoadDecals();
        GameObject[] decalPrefabs = Resources.LoadAll<GameObject>("Prefab/Decals");

        // Decals use the same index-aligned rule and the same PaintDetails flag as paints.
        if (decalPurchases.Length == decalPrefabs.Length)
        {
            int i = 0;

            foreach (GameObject decal in decalPrefabs)
            {
                PaintDetails pDetail = decal.GetComponent<PaintDetails>();

                if (decalPurchases[i] == 1)
                {
                    pDetail.purchased = true;
                }
                else
                {
                    pDetail.purchased = false;
                }
                i++;
            }
        }

        gold.text = "" + GlobalControl.Instance.gold;
        gold2.text = "" + GlobalControl.Instance.gold;


    }

    public void TutorialAsked()
    {
        // Stores 1 so the first-run panel stays hidden on later starts.
        PlayerPrefs.SetInt("Tutorial", 1);
    }
}
