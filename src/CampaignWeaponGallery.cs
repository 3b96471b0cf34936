/*
 * Builds the campaign weapon shop from the prefabs under Resources/Prefab/Weapons and trades
 * weapon bundles against GlobalControl's wealth and weaponinv, keyed by prefab name. Start creates
 * one button per weapon except the basic shell. A click loads that weapon's details and rebinds
 * the add and subtract buttons to its bundle size and cost. Those handlers move one bundle at a
 * time and save after each change.
 */
using UnityEngine;
using UnityEngine.UI;

public class CampaignWeaponGallery : MonoBehaviour
{
    public GameObject buttonPrefab;
    public Transform buttonContainer;
    public Text weaponName;
    public Text description;
    public Image sprite;
    public Button addBundle;
    public Button subtractBundle;
    public Text currentCapitol;
    public Text currentCapitol2;
    public Text weaponInv;
    public Text maxDamage;
    WeaponItem item;
    WeaponItem fitem;
    public Text cost;
    public Text bundleAmount;
    int buttonCount = 0;
    public int idcheck;
    int wealth;
    // Start is called before the first frame update
    void Start()
    {
        Object[] subListOfObjects = Resources.LoadAll ("Prefab/Weapons", typeof(GameObject));
         
        foreach (GameObject subListOfObject in subListOfObjects) {
            // The basic shell gets no button, so it cannot be bought or sold here.
            if (subListOfObject.name != "01-Basic Shell")
            {
                GameObject newButton = Instantiate(buttonPrefab) as GameObject;
                newButton.name = "Weapon Button" + buttonCount;
                newButton.transform.SetParent(buttonContainer, false);


                newButton.GetComponent<InGameItemDisplay>().item = subListOfObject.GetComponent<WeaponItem>();
                item = newButton.GetComponent<InGameItemDisplay>().item;
                newButton.transform.GetChild(0).GetComponent<Image>().sprite = item.sprite;

                string fname = subListOfObject.name;

                // buttonCount is a field that keeps changing, so it is copied into a local to give
                // each button's handler its own index.
                int sendId = buttonCount; 

                newButton.GetComponent<Button>().onClick.AddListener(() => 
                {
                    OnButtonClick(sendId, fname);
                });
                buttonCount = buttonCount + 1;
            }
        }
    }

    public void OnButtonClick(int id, string filename) {
        // The weapon is reloaded by its prefab name, which is also the key into weaponinv.
        fitem = Resources.Load<WeaponItem>("Prefab/Weapons/" + filename);
        sprite.sprite = fitem.sprite;
        weaponName.text = fitem.displayName;
        description.text = fitem.desc;
        cost.text = "" + fitem.cost;
        bundleAmount.text = "" + fitem.bundleAmount;
        maxDamage.text = "" + fitem.maxDamage;
        int wbundle = fitem.bundleAmount;
        int wcost = fitem.cost;
        int val = GlobalControl.Instance.weaponinv[filename];
        weaponInv.text = "" + val;
        // Clearing first keeps the previously selected weapon's handlers from firing with its
        // bundle and cost.
        addBundle.GetComponent<Button>().onClick.RemoveAllListeners();
        subtractBundle.GetComponent<Button>().onClick.RemoveAllListeners();
        addBundle.GetComponent<Button>().onClick.AddListener(() =>
        {
            OnAddClick(filename, wbundle, wcost);
        });
        subtractBundle.GetComponent<Button>().onClick.AddListener(() =>
        {
            OnSubtractClick(filename, wbundle,wcost);
        });
    }
    public void OnAddClick(string wid, int wbundle, int wpcost) {
        wealth = GlobalControl.Instance.wealth;
        // Take a weapon with a bundle of 5 and a cost of 200: wealth of 250 and stock of 3 become
        // wealth of 50 and stock of 8.
        if (wpcost <= wealth)
        {
            int val = GlobalControl.Instance.weaponinv[wid];
            val = val + wbundle;
            GlobalControl.Instance.weaponinv[wid] = val;
            wealth = wealth - wpcost;
            GlobalControl.Instance.wealth = wealth;
            currentCapitol.text = "$" + wealth;
            currentCapitol2.text = "$" + wealth;
            GameSave.SaveGame();
            weaponInv.text = "" + val;
        }
    }
    public void OnSubtractClick(string wid, int wbundle, int wpcost) {
        int val = GlobalControl.Instance.weaponinv[wid];
        wealth = GlobalControl.Instance.wealth;
        // Selling returns the full cost and needs at least one whole bundle in stock. With stock
        // of 3 and a bundle of 5 nothing happens, while stock of 8 drops to 3.
        if (val >= wbundle)
        {
            val = val - wbundle;
            wealth = wealth + wpcost;
            GlobalControl.Instance.wealth = wealth;
            currentCapitol.text = "$" + wealth;
            currentCapitol2.text = "$" + wealth;
            GlobalControl.Instance.weaponinv[wid] = val;
            GameSave.SaveGame();
            weaponInv.text = "" + val;
        }
    }
}
