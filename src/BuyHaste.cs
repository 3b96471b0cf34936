using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;

/// <summary>
/// Shop entry for quick reload, a one-time attachment held in GlobalControl and saved on change.
/// </summary>
public class BuyHaste : MonoBehaviour
{

    private int currentWealth; //holds the value of the players wealth at the start of the shop
    private int hasteOwned;
    private int attachment;

    public Text capitol; //text counter for the player wealth.
    public Text capitol2;
    public Text description; // Holds the description of the item
    public Text upgradeName; //Name of the upgrade/attachment
    public Text cost; // cost of the item
    public Image aidImage; // Image of when flares are active
    public Sprite aidSprite;
    public Text aidAmount; //time of use for this attachment
    public Image upgradeImage; // upgrade image
    public Sprite upgradeSprite;
    public Button purchase; //button for purchasing
    public Button equip;
    public Image currentAddon;
    public Sprite addonImage;
    // Start is called before the first frame update
    void Start()
    {
        
        // Cached at Start; the purchase path rereads wealth.
        currentWealth = GlobalControl.Instance.wealth;  
        hasteOwned = GlobalControl.Instance.haste;
        attachment = GlobalControl.Instance.attachment;
    }



    public void SelectHaste()
    {
        // Reread, since another add-on may have been equipped since Start.
        attachment = GlobalControl.Instance.attachment;
        upgradeName.text = "Quick Reload"; 
        description.text = "Cuts your reload speed in half for 5 seconds.";
        upgradeImage.sprite = upgradeSprite;
        cost.text = "325";
        aidImage.sprite = aidSprite;
        aidAmount.text = "5s";
        purchase.GetComponentInChildren<Text>().text = "Purchase";
        // The purchase and equip buttons are shared by all items, so old listeners must go first.
        purchase.GetComponent<Button>().onClick.RemoveAllListeners();
        equip.GetComponent<Button>().onClick.RemoveAllListeners();
        if (hasteOwned == 0)
        {
            purchase.GetComponentInChildren<Text>().text = "Purchase";
            purchase.GetComponent<Button>().interactable = true;
            purchase.GetComponent<Button>().onClick.AddListener(() => PurchaseHaste());
        }
        else
        {
            purchase.GetComponent<Button>().interactable = false;
            purchase.GetComponentInChildren<Text>().text = "Upgrade Owned";
        }

        // Attachment id 5 is quick reload; equip is offered only when owned and not equipped.
        if (attachment != 5 && hasteOwned ==1)
        {
            equip.GetComponent<Button>().interactable = true;
            equip.GetComponent<Button>().onClick.AddListener(() => EquipHaste());
        }
        else
        {
            equip.GetComponent<Button>().interactable = false;
        }

    }
    public void PurchaseHaste()
    {
        // Reread so money spent on other items since Start is counted.
        currentWealth = GlobalControl.Instance.wealth;
        if (currentWealth >= 325)
        {
            GlobalControl.Instance.haste = 1;
            hasteOwned = GlobalControl.Instance.haste;
            // Example: 325 held leaves 0, the lowest balance allowed.
            int adjust = currentWealth - 325;
            GlobalControl.Instance.wealth = (adjust);
            capitol.text = "$" + adjust;
            capitol2.text = "$" + adjust;
            purchase.GetComponent<Button>().interactable = false;
            purchase.GetComponentInChildren<Text>().text = "Upgrade Owned";
            // Purchase only unlocks equip; the attachment id is set in EquipHaste.
            if (attachment != 5 && hasteOwned == 1)
            {
                equip.GetComponent<Button>().interactable = true;
                equip.GetComponent<Button>().onClick.AddListener(() => EquipHaste());

            }
            

            GameSave.SaveGame();
        }
        

    }
    public void EquipHaste()
    {
        // Overwrites the single attachment slot.
        GlobalControl.Instance.attachment = 5;
        currentAddon.sprite = addonImage;
        equip.GetComponent<Button>().interactable = false;
        GameSave.SaveGame();
    }

}
