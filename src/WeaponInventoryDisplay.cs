/*
 * Binds a WeaponItem to an inventory button, setting its label and icon when those are assigned.
 * ChooseWeapon copies the item's sprite into a shared preview image.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponInventoryDisplay : MonoBehaviour
{
    public WeaponItem item;
    public Text btnName;   
    public Image sprite;
    public Image btnSprite;
    public float id;

    void Start()
    {
        if (item != null)
        {
            Prime(item);
        }
    }

    public void Prime(WeaponItem item)
    {
        this.item = item;

        if (btnName != null)
        {
            btnName.text = item.displayName;
        }
        if (btnSprite != null)
        {
            btnSprite.sprite = item.sprite;
        }
    }

    /// <summary>
    /// item must already be set, either by Prime or in the inspector.
    /// </summary>
    public void ChooseWeapon()
    {
        sprite.sprite = item.sprite;
    }
}
