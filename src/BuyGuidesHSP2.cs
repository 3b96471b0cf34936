using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;

/// <summary>
/// Player two's guide shop, spending PlayerControlP2 money and equipping on purchase without
/// saving.
/// </summary>
public class BuyGuidesHSP2 : MonoBehaviour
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

    public void SelectGuides()
    {
        upgradeName.text = "Laser Guides";
        description.text = "Shows the projected path of the currently selected weapon based on current power and angle values. Last for 5 seconds. 45 second Cooldown.";
        upgradeImage.sprite = upgradeSprite;
        cost.text = "175";
        aidImage.sprite = aidSprite;
        aidAmount.text = "5s";
        purchase.GetComponentInChildren<Text>().text = "Purchase";
        purchase.GetComponent<Button>().onClick.RemoveAllListeners();

        // Guides count as owned only while addon 3 is held, so after switching addons they can be
        // bought again.
        if (PlayerControlP2.Instance.addon != 3)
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
    }
    public void PurchaseGuide()
    {
        // Reads player two's match money, leaving player one and saved wealth alone.
        currentWealth = PlayerControlP2.Instance.currentAmount;
        if (currentWealth >= 175)
        {
            // Equips at once, replacing any addon player two bought earlier.
            PlayerControlP2.Instance.addon = (3);
            // Example: 175 held leaves 0, which still passes the check.
            int adjust = currentWealth - 175;
            PlayerControlP2.Instance.currentAmount = (adjust);
            capitol.text = "$" + adjust;
            purchase.GetComponent<Button>().interactable = false;
            purchase.GetComponentInChildren<Text>().text = "Upgrade Owned";
            currentAddon.sprite = addonImage;
        }
    }

}
