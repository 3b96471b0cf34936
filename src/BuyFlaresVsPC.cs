using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;

/// <summary>
/// Versus-computer flare shop; spends the match money in PlayerControl and equips on purchase,
/// without saving.
/// </summary>
public class BuyFlaresVsPC : MonoBehaviour
{

    private int currentHealthInv; //holds a copy of the current repair kit total for the end tally
    private int currentWealth; //holds the value of the players wealth at the start of the shop
    public Text capitol; //text counter for the player wealth.
    public Text description; // Holds the description of the item
    public Text upgradeName; //Name of the upgrade/attachment
    public Text cost; // cost of the item
    public Image aidImage; // Image of when flares are active
    public Sprite aidSprite;
    public Text aidAmount; //time of use for this attachment
    public Image upgradeImage; // upgrade image
    public Sprite upgradeSprite;
    public Button purchase; //button for purchasing
    public Image currentAddon;
    public Sprite addonImage;

    public void SelectFlare()
    {
        upgradeName.text = "Anti-Missle Flares";
        description.text = "Fires off a barage of flares that if contacts incoming fire, cause them to detonate prematurely. 60 Second Cooldown.";
        upgradeImage.sprite = upgradeSprite;
        cost.text = "250";
        aidImage.sprite = aidSprite;
        aidAmount.text = "10";
        purchase.GetComponentInChildren<Text>().text = "Purchase";
        purchase.GetComponent<Button>().onClick.RemoveAllListeners();

        // Ownership here means equipped: if another addon is held, flares can be bought again.
        if (PlayerControl.Instance.addon != 2)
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
    }
    public void PurchaseFlare()
    {
        // Money comes from PlayerControl, not GlobalControl, so these purchases do not touch saved
        // wealth.
        currentWealth = PlayerControl.Instance.currentAmount;
        if (currentWealth >= 250)
        {
            // Buying sets addon 2 at once, replacing any addon bought earlier.
            PlayerControl.Instance.addon = (2);
            // Example: 300 held leaves 50.
            int adjust = currentWealth - 250;
            PlayerControl.Instance.currentAmount = (adjust);
            capitol.text = "$" + adjust;
            purchase.GetComponent<Button>().interactable = false;
            purchase.GetComponentInChildren<Text>().text = "Upgrade Owned";
            currentAddon.sprite = addonImage;
        }
    }

}
