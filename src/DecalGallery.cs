/*
 * Builds a shop grid with one button for each prefab under Resources "Prefab/Decals", showing its
 * paint plus an unlocked mark or a gold price. Owned decals equip on click. Unowned ones reveal a
 * purchase panel whose buy button is bound to that decal. A buy that succeeds spends GlobalControl
 * gold, marks the prefab purchased, turns its button into an equip button and saves.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DecalGallery : MonoBehaviour
{
    public GameObject buttonPrefab;
    public Transform buttonContainer;
    public Button purchaseBtn;
    public Image decal;
    public Sprite locked;
    public Sprite unlocked;
    public Sprite goldIcon;

    public int totalGold;

    public CanvasGroup actualPurchaseBtns;
    public CanvasGroup errorPanel;
    public Text errorText;

    public Text goldText;
    public Text goldText2;

    WeaponItem item;

    /// <summary>
    /// Running index that names buttons "Decal Button0", "Decal Button1" and so on in load order;
    /// OnBuyButtonClick finds buttons again by these names.
    /// </summary>
    int gal = 0;
    public int idcheck;

    // Use this for initialization
    void Start()
    {
        GameObject[] gos = Resources.LoadAll<GameObject>("Prefab/Decals");

        foreach (GameObject go in gos)
        {
            GameObject button = Instantiate(buttonPrefab) as GameObject;
            button.gameObject.name = "Decal Button" + gal;
            button.transform.SetParent(buttonContainer, false);

            PaintDetails paints = go.GetComponent<PaintDetails>();

            // Child slots are positional: 0 shows the paint, 2 and 3 take the lock or unlocked and
            // coin sprites, and 4 holds the price text.
            button.transform.GetChild(0).GetComponent<Image>().sprite = paints.paintImage;

            //search for name of gameobject
            string sName = paints.filename;
            // Copied into a loop-local so each listener keeps its own index; capturing gal itself
            // would give every button the final count.
            int sendId = gal;

            //Check
            if (paints.purchased == true)
            {
                button.transform.GetChild(2).GetComponent<Image>().sprite = unlocked;
                button.transform.GetChild(3).GetComponent<Image>().sprite = unlocked;
                button.transform.GetChild(4).GetComponent<Text>().enabled = false;

                button.GetComponent<Button>().onClick.AddListener(() => OnButtonClick(sName, sendId));
            }
            else
            {
                button.transform.GetChild(2).GetComponent<Image>().sprite = locked;
                button.transform.GetChild(3).GetComponent<Image>().sprite = goldIcon;

                button.transform.GetChild(4).GetComponent<Text>().text = "" + paints.goldValue;

                button.GetComponent<Button>().onClick.AddListener(() => OnDecalButtonClick(sName, sendId));
            }

            gal++;
        }
    }

    public void OnButtonClick(string imgname, int id)
    {
        idcheck = id;
        // The paint's filename must also name a sprite under Resources "Decal" for the preview to
        // show.
        decal.GetComponent<Image>().sprite = Resources.Load<Sprite>("Decal/" + imgname);
        SaveTankBuild.Instance.tankDecal = imgname;
    }

    /// <summary>
    /// Only shows the purchase panel; nothing is spent until its buy button is pressed. Clearing
    /// old listeners first stops one press from buying every decal clicked before.
    /// </summary>
    public void OnDecalButtonClick(string imgname, int id)
    {
        //Reset buttons on move
        actualPurchaseBtns.GetComponent<CanvasGroup>().alpha = 1;
        actualPurchaseBtns.GetComponent<CanvasGroup>().interactable = true;
        actualPurchaseBtns.GetComponent<CanvasGroup>().blocksRaycasts = true;

        //Purchase btn
        purchaseBtn.GetComponent<Button>().onClick.RemoveAllListeners();
        purchaseBtn.GetComponent<Button>().onClick.AddListener(delegate { OnBuyButtonClick(imgname, id); });
    }

    public void OnBuyButtonClick(string imgname, int id)
    {
        idcheck = id;
        totalGold = GlobalControl.Instance.gold;

        // Reloaded by filename, so that name must match the prefab's asset name under
        // Prefab/Decals.
        GameObject obj = Resources.Load<GameObject>("Prefab/Decals/" + imgname);

        // Exact funds are enough: with 50 gold and a value of 50, the decal is bought and gold
        // drops to 0.
        if (totalGold >= obj.GetComponent<PaintDetails>().goldValue)
        {
            //take gold away from global
            GlobalControl.Instance.gold -= obj.GetComponent<PaintDetails>().goldValue;
            //unlock the decal
            obj.GetComponent<PaintDetails>().purchased = true;
            // GameObject.Find returns only active objects and the first match, so button names
            // must stay unique.
            GameObject dbutton = GameObject.Find("Decal Button" + idcheck);

            dbutton.transform.GetChild(2).GetComponent<Image>().sprite = unlocked;
            dbutton.transform.GetChild(3).GetComponent<Image>().sprite = unlocked;
            dbutton.transform.GetChild(4).GetComponent<Text>().text = "";

            dbutton.GetComponent<Button>().onClick.RemoveAllListeners();

            dbutton.GetComponent<Button>().onClick.AddListener(delegate { OnButtonClick(imgname, id); });
            goldText.text = "" + GlobalControl.Instance.gold;
            goldText2.text = "" + GlobalControl.Instance.gold;

            dSave.SaveDecals();
            GameSave.SaveGame();
        }
        else
        {
            errorText.GetComponent<Text>().text = "You don't have enough Gold to Purchase that.";

            errorPanel.GetComponent<CanvasGroup>().alpha = 1;
            errorPanel.GetComponent<CanvasGroup>().interactable = true;
            errorPanel.GetComponent<CanvasGroup>().blocksRaycasts = true;
        }

        //Reset buttons on move
        actualPurchaseBtns.GetComponent<CanvasGroup>().alpha = 0;
        // Hidden whether or not the buy worked, so a decal must be picked again before another
        // purchase.
        actualPurchaseBtns.GetComponent<CanvasGroup>().interactable = false;
        actualPurchaseBtns.GetComponent<CanvasGroup>().blocksRaycasts = false;
    }
}
