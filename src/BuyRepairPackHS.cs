/*
 * Shows the repair kit in a shop panel and sells it to one of two players, chosen by playerNumber.
 * BuyRepair fills the panel and rebinds the purchase button, so it must run before a click can
 * reach PurchaseRepairKit. That method reads and writes the chosen player's wealth and kit count
 * on that player's controller singleton.
 */
using UnityEngine.UI;
using UnityEngine;

public class BuyRepairPackHS : MonoBehaviour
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
    public Text invAmount;
    public Button purchase;
    /// <summary>
    /// Selects the controller: 1 uses PlayerControl and 2 uses PlayerControlP2. Any other value
    /// leaves the inventory text unset and makes purchases do nothing.
    /// </summary>
    public int playerNumber;
    public void BuyRepair()
    {
        upgradeName.text = "Repair Kit";
        description.text = "This kit will repair 50 hp worth of damage to your tank. This upgrade is stackable.";
        upgradeImage.sprite = upgradeSprite;
        if (playerNumber == 1)
        {
            invAmount.text = "" + PlayerControl.Instance.healthCrateInv;
        }
        if (playerNumber == 2)
        {
            invAmount.text = "" + PlayerControlP2.Instance.healthCrateInv;
        }
        cost.text = "100";
        aidImage.sprite = aidSprite;
        aidAmount.text = "+25";
        purchase.GetComponent<Button>().interactable = true;
        purchase.GetComponentInChildren<Text>().text = "Purchase";
        // Clearing first keeps repeated selections from stacking handlers, so one click buys one
        // kit.
        purchase.GetComponent<Button>().onClick.RemoveAllListeners();
        purchase.GetComponent<Button>().onClick.AddListener(() =>
        {
            PurchaseRepairKit();
        });
    }
    public void PurchaseRepairKit()
    {
        if (playerNumber == 1)
        {
            currentWealth = PlayerControl.Instance.currentAmount;
            // The kit costs 100. With 230, for example, the kit count rises by one and wealth
            // drops to 130, and both values are shown on capitol and invAmount.
            if (currentWealth >= 100)
            {
                currentHealthInv = PlayerControl.Instance.healthCrateInv;
                int current = currentHealthInv + 1;
                PlayerControl.Instance.healthCrateInv = current;
                int adjust = currentWealth - 100;
                PlayerControl.Instance.currentAmount = adjust;
                capitol.text = "$" + adjust;
                invAmount.text = "" + current;
            }
        }
        if (playerNumber == 2)
        {
            currentWealth = PlayerControlP2.Instance.currentAmount;
            if (currentWealth >= 100)
            {
                currentHealthInv = PlayerControlP2.Instance.healthCrateInv;
                int current = currentHealthInv + 1;
                PlayerControlP2.Instance.healthCrateInv = current;
                int adjust = currentWealth - 100;
                PlayerControlP2.Instance.currentAmount = adjust;
                capitol.text = "$" + adjust;
                invAmount.text = "" + current;
            }
        }
    }
}
