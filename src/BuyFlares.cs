using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;

/// <summary>
/// Shop entry for flares, a one-time attachment stored in GlobalControl and saved after each
/// purchase or equip.
/// </summary>
public class BuyFlares : MonoBehaviour
{

    private int currentWealth; //holds the value of the players wealth at the start of the shop
    private int flaresOwned;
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
        
        // These are cached at Start, so changes made elsewhere after the shop opens are not seen
        // here except where a method rereads them.
        currentWealth = GlobalControl.Instance.wealth;  
        flaresOwned = GlobalControl.Instance.flares;
        attachment = GlobalControl.Instance.attachment;
    }



    public void SelectFlare()
    {
        // Reread, since another add-on may have been equipped since Start.
        attachment = GlobalControl.Instance.attachment;
        upgradeName.text = "Anti-Missle Flares";
        description.text = "Fires off a barage of flares that if contacts incoming fire, cause them to detonate prematurely. Takes 45 seconds to recharge";
        upgradeImage.sprite = upgradeSprite;
        cost.text = "250";
        aidImage.sprite = aidSprite;
        aidAmount.text = "10";
        purchase.GetComponentInChildren<Text>().text = "Purchase";
        // Listeners are cleared first because the purchase and equip buttons are shared by every
        // shop item; without this a click would also run the previous item's action.
        purchase.GetComponent<Button>().onClick.RemoveAllListeners();
        equip.GetComponent<Button>().onClick.RemoveAllListeners();
        if (flaresOwned == 0)
        {
            purchase.GetComponentInChildren<Text>().text = "Purchase";
            purchase.GetComponent<Button>().interactable = true;
            purchase.GetComponent<Button>().onClick.AddListener(() => PurchaseFlare());
        }
        else
        {
            purchase.GetComponent<Button>().interactable = false;
            purchase.GetComponentInChildren<Text>().text = "Upgrade Owned";
        }

        // Attachment id 2 is flares; equip is offered only when flares are owned and not already
        // equipped.
        if (attachment != 2 && flaresOwned ==1)
        {
            equip.GetComponent<Button>().interactable = true;
            equip.GetComponent<Button>().onClick.AddListener(() => EquipFlare());
        }
        else
        {
            equip.GetComponent<Button>().interactable = false;
        }

    }
    public void PurchaseFlare()
    {
        // Wealth is reread here because another item may have spent money since Start.
        currentWealth = GlobalControl.Instance.wealth;
        if (currentWealth >= 250)
        {
            GlobalControl.Instance.flares = (1);
            flaresOwned = GlobalControl.Instance.flares;
            // Example: 400 held leaves 150 after the 250 cost.
            int adjust = currentWealth - 250;
            GlobalControl.Instance.wealth = (adjust);
            capitol.text = "$" + adjust;
            capitol2.text = "$" + adjust;
            purchase.GetComponent<Button>().interactable = false;
            purchase.GetComponentInChildren<Text>().text = "Upgrade Owned";
            // Purchase does not equip; it only enables the equip button.
            if (attachment != 2 && flaresOwned == 1)
            {
                equip.GetComponent<Button>().interactable = true;
                equip.GetComponent<Button>().onClick.AddListener(() => EquipFlare());

            }
            

            GameSave.SaveGame();
        }
        

    }
    public void EquipFlare()
    {
        // Equipping replaces whichever attachment id was set before, since only one is held.
        GlobalControl.Instance.attachment = 2;
        currentAddon.sprite = addonImage;
        equip.GetComponent<Button>().interactable = false;
        GameSave.SaveGame();
    }

}
