using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;

/// <summary>
/// Shop entry for repair kits, which stack: each purchase adds one to the saved count.
/// </summary>
public class BuyRepairPack : MonoBehaviour
{

    private int currentHealthInv; //holds a copy of the current repair kit total for the end tally
    private int currentWealth; //holds the value of the players wealth at the start of the shop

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
    public Text invAmount;
    public Button purchase; //button for purchasing
    public Button equip;
    // Start is called before the first frame update
    void Start()
    {
        // Cached for display; the purchase path rereads both values.
        currentHealthInv = GlobalControl.Instance.healthInv;
        currentWealth = GlobalControl.Instance.wealth;
        invAmount.text = "" + currentHealthInv;
        

    }

    public void BuyRepair()
    {
        upgradeName.text = "Repair Kit"; //call out for Repair kit
        description.text = "This kit will repair 50 hp worth of damage to your tank. This upgrade is stackable.";
        upgradeImage.sprite = upgradeSprite;
        invAmount.text = "" + currentHealthInv;
        cost.text = "100";
        aidImage.sprite = aidSprite;
        aidAmount.text = "+50";
        // Kits are used from inventory, not equipped, so equip stays off.
        equip.GetComponent<Button>().interactable = false;
        purchase.GetComponent<Button>().interactable = true;
        purchase.GetComponentInChildren<Text>().text = "Purchase";
        // The shared purchase button is cleared so a click buys only a kit.
        purchase.GetComponent<Button>().onClick.RemoveAllListeners();
        purchase.GetComponent<Button>().onClick.AddListener(() => PurchaseRepairKit());
    }
    public void PurchaseRepairKit()
    {
        currentWealth = GlobalControl.Instance.wealth;
        if (currentWealth >= 100)
        {
            // Reread so the count stays right if it changed elsewhere since Start.
            currentHealthInv = GlobalControl.Instance.healthInv; //Get the current number of repair kits owned
            int current = currentHealthInv + 1;
            GlobalControl.Instance.healthInv = (current);
            // Example: 250 held leaves 150 after the 100 cost; a second purchase leaves 50, a
            // third is refused.
            int adjust = currentWealth - 100;
            GlobalControl.Instance.wealth = (adjust);
            capitol.text = "$" + adjust;
            capitol2.text = "$" + adjust;
            invAmount.text = "" + current;
            GameSave.SaveGame();
            
            
        }
    }
}
