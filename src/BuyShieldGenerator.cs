/*
 * Sells and equips the shield generator in a shop backed by GlobalControl, whose wealth, shield
 * ownership flag and attachment slot persist through GameSave.SaveGame after each change. Start
 * caches those values. SelectShield fills the panel and wires the purchase and equip buttons
 * according to ownership and the current attachment. PurchaseShield charges 350 and can enable
 * equipping, and EquipShield writes 1 to the attachment slot. The slot holds one value at a time,
 * so equipping replaces whatever add-on was set before.
 */
using UnityEngine.UI;
using UnityEngine;

public class BuyShieldGenerator : MonoBehaviour
{
    int currentHealthInv;
    int currentWealth;
    int shieldOwned;
    int attachment;
    public Text capitol;
    public Text capitol2;
    public Text description;
    public Text upgradeName;
    public Text cost;
    public Image aidImage;
    public Sprite aidSprite;
    public Text aidAmount;
    public Image upgradeImage;
    public Sprite upgradeSprite;
    public Button purchase;
    public Button equip;
    public Image currentAddon;
    public Sprite addonImage;
    void Start()
    {
        currentWealth = GlobalControl.Instance.wealth;
        shieldOwned = GlobalControl.Instance.shield;
        attachment = GlobalControl.Instance.attachment;
    }
    public void SelectShield()
    {
        // Reread, since another add-on may have been equipped since Start.
        attachment = GlobalControl.Instance.attachment;
        upgradeName.text = "Shield Generator";
        description.text = "Adds a shield generator to your tank. Mitigates all incoming damage for 5 seconds. Takes 45 seconds to recharge";
        upgradeImage.sprite = upgradeSprite;
        cost.text = "350";
        aidImage.sprite = aidSprite;
        aidAmount.text = "5s";
        // Both buttons are cleared so handlers from another shop entry or an earlier selection do
        // not stay attached.
        purchase.GetComponent<Button>().onClick.RemoveAllListeners();
        equip.GetComponent<Button>().onClick.RemoveAllListeners();
        if (shieldOwned == 0)
        {
            purchase.GetComponentInChildren<Text>().text = "Purchase";
            purchase.GetComponent<Button>().interactable = true;
            purchase.GetComponent<Button>().onClick.AddListener(() =>
            {
                PurchaseShield();
            });
        } else {
            purchase.GetComponent<Button>().interactable = false;
            purchase.GetComponentInChildren<Text>().text = "Upgrade Owned";
        }
        // Equip is offered only when the shield is owned and the slot holds some value other than
        // 1, the one EquipShield writes.
        if (attachment != 1 && shieldOwned == 1)
        {
            equip.GetComponent<Button>().interactable = true;
            equip.GetComponent<Button>().onClick.AddListener(() =>
            {
                EquipShield();
            });
        } else {
            equip.GetComponent<Button>().interactable = false;
        }
    }
    public void PurchaseShield()
    {
        currentWealth = GlobalControl.Instance.wealth;
        // For example, wealth of 400 passes, is reduced to 50 and is shown on both capitol labels
        // before the save. Below 350 nothing changes.
        if (currentWealth >= 350)
        {
            GlobalControl.Instance.shield = 1;
            shieldOwned = GlobalControl.Instance.shield;
            int adjust = currentWealth - 350;
            GlobalControl.Instance.wealth = adjust;
            capitol.text = "$" + adjust;
            capitol2.text = "$" + adjust;
            purchase.GetComponent<Button>().interactable = false;
            purchase.GetComponentInChildren<Text>().text = "Upgrade Owned";
            if (attachment != 1 && shieldOwned == 1)
            {
                equip.GetComponent<Button>().interactable = true;
                equip.GetComponent<Button>().onClick.AddListener(() =>
                {
                    EquipShield();
                });
            }
            GameSave.SaveGame();
        }
    }
    public void EquipShield()
    {
        GlobalControl.Instance.attachment = 1;
        // The sprite shows the shield as the current add-on. The button is disabled because
        // equipping again would change nothing.
        currentAddon.sprite = addonImage;
        equip.GetComponent<Button>().interactable = false;
        GameSave.SaveGame();
    }
}
