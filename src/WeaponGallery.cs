/*
 * Builds a button gallery from every weapon prefab under Prefab/Weapons and shows the chosen
 * weapon's details. Start creates one button per prefab, gives it that prefab's WeaponItem and
 * icon, and wires a click handler. On a click, OnButtonClick loads the weapon again by prefab
 * name, then fills in the name, description and sprite and scales the damage and weight bars.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponGallery : MonoBehaviour
{
    public GameObject buttonPrefab;
    public Transform buttonContainer;
    private WeaponItem item;
    private WeaponItem fitem;
    private GameObject pushedButton;
    private int buttonIndex;
    public int idcheck;
    public Text weaponName;
    public Text description;
    public Image sprite;
    public Image weight;
    public Image damage;

    void Start()
    {
        GameObject[] general = Resources.LoadAll<GameObject>("Prefab/Weapons");
        foreach (var prefab in general)
        {
            GameObject btn = Instantiate(buttonPrefab);
            // buttonIndex numbers the buttons in the order Resources.LoadAll returns the prefabs.
            btn.gameObject.name = ("Weapon Button" + buttonIndex);
            btn.transform.SetParent(buttonContainer, false);
            btn.GetComponent<WeaponItemDisplay>().item = prefab.GetComponent<WeaponItem>();
            item = btn.GetComponent<WeaponItemDisplay>().item;
            btn.transform.GetChild(0).GetComponent<Image>().sprite = item.sprite;


            // These per-iteration copies give each listener its own index and name; capturing
            // buttonIndex itself would give every listener the final count.
            string fname = prefab.name;
            int sendId = buttonIndex;
            btn.GetComponent<Button>().onClick.AddListener(() => { OnButtonClick(sendId, fname); });

            buttonIndex++;
        }

    }

    public void OnButtonClick(int id, string filename)
    {
        fitem = Resources.Load<WeaponItem>("Prefab/Weapons/" + filename);
        sprite.sprite = fitem.sprite;
        weaponName.text = fitem.displayName;
        description.text = fitem.desc;
        // Damage is divided by 100 and mass by 20, so maxDamage 50 gives a fill of 0.5 and mass 5
        // gives 0.25.
        damage.fillAmount = fitem.maxDamage / 100;
        weight.fillAmount = fitem.mass / 20;
    }
}
