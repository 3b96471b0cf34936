/*
 * Sells and equips the cloaking field, mirroring the shield entry but with a price of 300,
 * GlobalControl.stealth as the ownership flag and 4 as the attachment value. Start caches wealth,
 * ownership and attachment. SelectStealth rereads attachment, fills the panel and wires the
 * purchase and equip buttons. PurchaseStealth spends from GlobalControl.wealth and may enable
 * equipping, and EquipStealth writes 4 to the attachment slot, replacing any other add-on. Each
 * state change is followed by GameSave.SaveGame.
 */
using UnityEngine.UI;
using UnityEngine;

public class BuyStealth : MonoBehaviour
{
    int currentWealth;
    int stealthOwned;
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
        stealthOwned = GlobalControl.Instance.stealth;
        attachment = GlobalControl.Instance.attachment;
    }
    public void SelectStealth()
    {
        // Reread, since another add-on may have been equipped since Start.
        attachment = GlobalControl.Instance.attachment;
        upgradeName.text = "Cloaking Field";
        description.text = "Creates a cloaking field around your tank that hides you from enemy detection. Last for 5 seconds.";
        upgradeImage.sprite = upgradeSprite;
        cost.text = "300";
        aidImage.sprite = aidSprite;
        aidAmount.text = "5s";
        purchase.GetComponentInChildren<Text>().text = "Purchase";
        // Both buttons are cleared so only this entry's handlers respond.
        purchase.GetComponent<Button>().onClick.RemoveAllListeners();
        equip.GetComponent<Button>().onClick.RemoveAllListeners();
        if (stealthOwned == 0)
        {
            purchase.GetComponentInChildren<Text>().text = "Purchase";
            purchase.GetComponent<Button>().interactable = true;
            purchase.GetComponent<Button>().onClick.AddListener(() =>
            {
                PurchaseStealth();
            });
        } else {
            purchase.GetComponent<Button>().interactable = false;
            purchase.GetComponentInChildren<Text>().text = "Upgrade Owned";
        }
        // Equip is enabled only if stealth is owned and the slot holds a value other than 4. When
        // the attachment is already 4, the button stays disabled.
        if (attachment != 4 && stealthOwned == 1)
        {
            equip.GetComponent<Button>().interactable = true;
            equip.GetComponent<Button>().onClick.AddListener(() =>
            {
                EquipStealth();
            });
        } else {
            equip.GetComponent<Button>().interactable = false;
        }
    }
    public void PurchaseStealth()
    {
        currentWealth = GlobalControl.Instance.wealth;
        // With wealth of 300 the purchase succeeds and leaves 0. stealthOwned is refreshed from
        // GlobalControl so the equip check below sees the new ownership.
        if (currentWealth >= 300)
        {
            GlobalControl.Instance.stealth = 1;
            stealthOwned = GlobalControl.Instance.stealth;
            int adjust = currentWealth - 300;
            GlobalControl.Instance.wealth = adjust;
            capitol.text = "$" + adjust;
            capitol2.text = "$" + adjust;
            purchase.GetComponent<Button>().interactable = false;
            purchase.GetComponentInChildren<Text>().text = "Upgrade Owned";
            if (attachment != 4 && stealthOwned == 1)
            {
                equip.GetComponent<Button>().interactable = true;
                equip.GetComponent<Button>().onClick.AddListener(() =>
                {
                    EquipStealth();
                });
            }
            GameSave.SaveGame();
        }
    }
    public void EquipStealth()
    {
        GlobalControl.Instance.attachment = 4;
        // Shows the cloak as the current add-on and disables equip until SelectStealth runs again.
        currentAddon.sprite = addonImage;
        equip.GetComponent<Button>().interactable = false;
        GameSave.SaveGame();
    }
}
