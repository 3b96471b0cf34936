/*
 * Binds a WeaponItem to a button and shows its sprite; Start primes any item assigned in the
 * inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponItemDisplay : MonoBehaviour
{
    public WeaponItem item;
    public Text btnName;
    public Image btnSprite;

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
        if (btnSprite != null)
        {
            btnSprite.sprite = item.sprite;
        }
    }
}
