using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;

/// <summary>
/// Shop entry for laser guides, a one-time attachment kept in GlobalControl and saved on change.
/// </summary>
public class BuyGuides : MonoBehaviour
{

    private int currentWealth; //holds the value of the players wealth at the start of the shop
    private int guideOwned;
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
        
        // Cached at Start; only the purchase path rereads wealth.
        currentWealth = GlobalControl.Instance.wealth;  
        guideOwned = GlobalControl.Instance.guides;
        attachment = GlobalControl.Instance.attachment;
    }



    public void SelectGuides()
    {
        // Reread, since another add-on may have been equipped since Start.
        attachment = GlobalControl.Instance.attachment;
        upgradeName.text = "Laser Guides";
        description.text = "Shows the projected path of the currently selected weapon based on current power and angle values. Last for 5 seconds.";
        upgradeImage.sprite = upgradeSprite;
        cost.text = "175";
        aidImage.sprite = aidSprite;
        aidAmount.text = "5s";
        purchase.GetComponentInChildren<Text>().text = "Purchase";
        // Shared buttons get their listeners cleared so a click does not also run another item's
        // action.
        purchase.GetComponent<Button>().onClick.RemoveAllListeners();
        equip.GetComponent<Button>().onClick.RemoveAllListeners();
        if (guideOwned == 0)
        {
            purchase.GetComponentInChildren<Text>().text = "Purchase";
            purchase.GetComponent<Button>().interactable = true;
            purchase.GetComponent<Button>().onClick.AddListener(() => PurchaseGuide());
        }
        else
        {
            purchase.GetComponent<Button>().interactable = false;
            purchase.GetComponentInChildren<Text>().text = "Upgrade Owned";
        }
        // Attachment id 3 is guides; equip is offered only when owned and not already equipped.
        if (attachment != 3 && guideOwned == 1)
        {
            equip.GetComponent<Button>().interactable = true;
            equip.GetComponent<Button>().onClick.AddListener(() => EquipGuide());
        }
        else
        {
            equip.GetComponent<Button>().interactable = false;
        }
    }
    public void PurchaseGuide()
    {
        // Reread so spending on other items since Start is counted.
        currentWealth = GlobalControl.Instance.wealth;
        if (currentWealth >= 175)
        {
            GlobalControl.Instance.guides = (1);
            guideOwned = GlobalControl.Instance.guides;
            // Example: 200 held leaves 25 after the 175 cost.
            int adjust = currentWealth - 175;
            GlobalControl.Instance.wealth = (adjust);
            capitol.text = "$" + adjust;
            capitol2.text = "$" + adjust;
            purchase.GetComponent<Button>().interactable = false;
            purchase.GetComponentInChildren<Text>().text = "Upgrade Owned";
            // Purchase only unlocks equip; the attachment id is unchanged until EquipGuide runs.
            if (attachment != 3 && guideOwned == 1)
            {
                equip.GetComponent<Button>().interactable = true;
                equip.GetComponent<Button>().onClick.AddListener(() => EquipGuide());
                
            }
            
            
            GameSave.SaveGame();
        }
       
    }
    public void EquipGuide()
    {
        // Overwrites the single attachment slot, unequipping whatever was there.
        GlobalControl.Instance.attachment = 3;
        currentAddon.sprite = addonImage;
        equip.GetComponent<Button>().interactable = false;
        GameSave.SaveGame();
    }

}
