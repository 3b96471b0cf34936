/*
 * Sells the shield generator to player two in a match by setting PlayerControlP2.addon to 1 and
 * spending from that player's currentAmount. SelectShield fills the panel and binds the purchase
 * button only when addon is not already 1. Nothing here calls GameSave.
 */
using UnityEngine.UI;
using UnityEngine;

public class BuyShieldGeneratorP2MP : MonoBehaviour
{
    int currentHealthInv;
    int currentWealth;
    public Text capitol;
    public Text description;
    public Text upgradeName;
    public Text cost;
    public Image aidImage;
    public Sprite aidSprite;
    public Text aidAmount;
    public Image upgradeImage;
    public Sprite upgradeSprite;
    public Button purchase;
    public Image currentAddon;
    public Sprite addonImage;

    public void SelectShield()
    {
        upgradeName.text = "Shield Generator";
        description.text = "Adds a shield generator to your tank. Mitigates all incoming damage for 5 seconds. 90 Second Cooldown.";
        upgradeImage.sprite = upgradeSprite;
        cost.text = "350";
        aidImage.sprite = aidSprite;
        aidAmount.text = "5s";
        // Cleared first so handlers from another entry never fire here. When the shield is held,
        // the button is left with no listener.
        purchase.GetComponent<Button>().onClick.RemoveAllListeners();
        if (PlayerControlP2.Instance.addon != 1)
        {
            purchase.GetComponentInChildren<Text>().text = "Purchase";
            purchase.GetComponent<Button>().interactable = true;
            purchase.GetComponent<Button>().onClick.AddListener(() =>
            {
                PurchaseShield();
            });
        }
        else
        {
            purchase.GetComponent<Button>().interactable = false;
            purchase.GetComponentInChildren<Text>().text = "Upgrade Owned";
        }
    }
    public void PurchaseShield()
    {
        currentWealth = PlayerControlP2.Instance.currentAmount;
        // At 350 or more the purchase goes through. For example, 500 becomes 150, addon becomes 1
        // and the button locks. This replaces any other addon value the player had.
        if (currentWealth >= 350)
        {
            PlayerControlP2.Instance.addon = 1;
            int adjust = currentWealth - 350;
            PlayerControlP2.Instance.currentAmount = adjust;
            capitol.text = "$" + adjust;
            purchase.GetComponent<Button>().interactable = false;
            purchase.GetComponentInChildren<Text>().text = "Upgrade Owned";
            currentAddon.sprite = addonImage;
        }
    }
}
