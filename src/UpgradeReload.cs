using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reload upgrades: each purchase costs 250 and takes 0.2 s off the reload.
/// </summary>
public class UpgradeReload : MonoBehaviour {

    // Shoot time
    private float currentReloadSpeed;

    // Wealth
    private int currentWealth;

    // Text to represent
    public Text capitol, capitol2, time, description, upgradeName, cost, aidAmount;

    // Images to represent
    public Image aidImage, upgradeImage;
    public Sprite aidSprite, upgradeSprite;

    // Buttons
    public Button purchase, equip;

	// Use this for initialization
	void Start () {
        // shootTime is stored in tenths of a second, e.g. 45 becomes 4.5 s.
        currentReloadSpeed = GlobalControl.Instance.shootTime / 10f;
        currentWealth = GlobalControl.Instance.wealth;
	}

    public void SelectReload()
    {
        upgradeName.text = "Upgrade Reload";
        description.text = "This will upgrade your tanks reload speed, reducing the time it takes to reload by .2 seconds.  This upgrade is stackable down to 3 seconds.";
        upgradeImage.sprite = upgradeSprite; 

        cost.text = "250";

        aidImage.sprite = aidSprite;
        aidAmount.text = "-0.2s";

        equip.GetComponent<Button>().interactable = false;

        // Buying stops at 3 s.
        if (currentReloadSpeed <= 3)
        {
            purchase.GetComponent<Button>().interactable = false;
        }
        else
        {
            purchase.GetComponent<Button>().interactable = true;
        }
        purchase.GetComponentInChildren<Text>().text = "Purchase";
        // Old listeners are cleared first so repeated selections do not stack purchase handlers.
        purchase.GetComponent<Button>().onClick.RemoveAllListeners();
        purchase.GetComponent<Button>().onClick.AddListener(()=>UpgradeReloadSpeed());
        
    }

    public void UpgradeReloadSpeed()
    {
        // Reread so money spent on other items since Start is counted. No purchase takes the
        // stored reload below 3 s (30 tenths), however often it is clicked.
        currentWealth = GlobalControl.Instance.wealth;
        if (currentWealth >= 250 && GlobalControl.Instance.shootTime > 30)
        {
            currentReloadSpeed = currentReloadSpeed - 0.2f;
            float reloadTenths = currentReloadSpeed * 10;
            // Rounded to the nearest tenth, so 4.0 held as 39.99998 is stored as 40.
            int shootFinal = Mathf.RoundToInt(reloadTenths);
            GlobalControl.Instance.shootTime = shootFinal;
            currentWealth = currentWealth - 250;
            GlobalControl.Instance.wealth = currentWealth;
            capitol.text = "$" + currentWealth;
            capitol2.text = "$" + currentWealth;
            time.text = currentReloadSpeed + " s";
            // Persists wealth and shootTime right after each purchase.
            GameSave.SaveGame();
        }
    }
}
