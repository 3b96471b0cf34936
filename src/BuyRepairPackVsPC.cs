/*
 * Single-player version of the repair kit shop entry. BuyRepair fills the panel and binds the
 * purchase button, and PurchaseRepairKit then spends from and adds to the PlayerControl singleton
 * only.
 */
using UnityEngine.UI;
using UnityEngine;

public class BuyRepairPackVsPC : MonoBehaviour
{
    /// <summary>
    /// Cached copies of the controller values, reread on every purchase.
    /// </summary>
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

    public void BuyRepair()
    {
        upgradeName.text = "Repair Kit";
        description.text = "This kit will repair 50 hp worth of damage to your tank. This upgrade is stackable.";
        upgradeImage.sprite = upgradeSprite;
        invAmount.text = "" + PlayerControl.Instance.healthCrateInv;
        cost.text = "100";
        aidImage.sprite = aidSprite;
        aidAmount.text = "+50";
        purchase.GetComponent<Button>().interactable = true;
        purchase.GetComponentInChildren<Text>().text = "Purchase";
        // Listeners are removed before adding, so reselecting the kit does not make one click buy
        // several.
        purchase.GetComponent<Button>().onClick.RemoveAllListeners();
        purchase.GetComponent<Button>().onClick.AddListener(() =>
        {
            PurchaseRepairKit();
        });
    }
    public void PurchaseRepairKit()
    {
        currentWealth = PlayerControl.Instance.currentAmount;
        // Needs at least 100. Wealth of 100 becomes 0 with one more kit, while 99 leaves the
        // values and both labels unchanged.
        if (currentWealth >= 100)
        {
            currentHealthInv = PlayerControl.Instance.healthCrateInv;
            int current = currentHealthInv + 1;
            PlayerControl.Instance.healthCrateInv = current;
            int adjust = currentWealth - 100;
            PlayerControl.Instance.currentAmount = adjust;
            capitol.text = "$" + adjust;
            invAmount.text = ""+current;
        }
    }
}
