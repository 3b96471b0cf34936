/*
 * Replays player two's shot on the opponent's device from a power value and a weapon number passed
 * in, without a fire button or any inventory. Start numbers the prefabs under "Prefab/MPWeapons"
 * from 1 in load order. OpponentP2FireOnClick maps the number back to a prefab, shows its sprite,
 * and fires it with the given power. The rain-of-fire volley and the emitter reset work the same
 * way as on the local cannon.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class FireCannonP2MP : MonoBehaviour {

    public GameObject Bullet_Emitter;
    public GameObject selectedWeapon;
    private Image weaponImage;
    public Image shellSprite;
    public GameObject launchSmoke;
    private float sendPower;
    private string weaponName;
    public AudioClip shootSound;
    Quaternion Temp_Bullet_Emitter;
    /// <summary>
    /// Keys are 1-based positions in the LoadAll result, so both devices need the same prefab order
    /// for a number to name the same weapon.
    /// </summary>
    Dictionary<int, string> weapons;

    // Use this for initialization
    void Start()
    {
        weapons = new Dictionary<int, string>();
        GameObject[] weaponPrefabs = Resources.LoadAll<GameObject>("Prefab/MPWeapons");
        // Numbering starts at 1; three prefabs get keys 1, 2 and 3.
        int count = 1;

        foreach (GameObject w in weaponPrefabs)
        {
            weapons.Add(count, w.name);
            count++;
        }

        // Overwrites any inspector value with the player-two weapon icon in the scene.
        shellSprite = GameObject.Find("CurrentWeaponP2").GetComponent<Image>();
    }

    public void OpponentP2FireOnClick(float power, int shell)
    {
        SoundFXManager.instance.PlaySingle(shootSound);
        sendPower = power;
        // TryGetValue sets weaponName to null when the key is absent, so a number such as 0, or
        // one past the last key, falls back to the basic shell.
        weapons.TryGetValue(shell, out weaponName);
        if (weaponName == null)
        {
            weaponName = "01-Basic Shell";
        }
        selectedWeapon = Resources.Load<GameObject>("Prefab/MPWeapons/" + weaponName);
        // The loaded prefab needs a WeaponItem component, which supplies the icon.
        shellSprite.sprite = selectedWeapon.GetComponent<WeaponItem>().sprite;

        Quaternion rot = Quaternion.Euler(Bullet_Emitter.transform.eulerAngles.z + 180, -90, 90);
        Instantiate(launchSmoke, Bullet_Emitter.transform.position, rot);

        Temp_Bullet_Emitter = Bullet_Emitter.transform.rotation;
        GameObject clone = Instantiate(selectedWeapon, Bullet_Emitter.transform.position, Bullet_Emitter.transform.rotation) as GameObject;

        if (weaponName == "05-RainOfFireShell")
        {
            Invoke("RainFiring", 0.1f);
            Invoke("RainFiring", 0.2f);
            Invoke("RainFiring", 0.3f);
            Invoke("RainFiring", 0.4f);
            Invoke("RainFiring", 0.5f);
            Invoke("ResetBulletEmitter", 0.5f);
        } 

        Rigidbody2D rb = clone.GetComponent<Rigidbody2D>();
        // The power is kept in a field so the delayed RainFiring shots use the same value.
        rb.AddForce(Bullet_Emitter.transform.right * sendPower, ForceMode2D.Impulse);
        TurnControl.Instance.playerTwoFired = true;
    }

    /// <summary>
    /// Uses the stored prefab and power, and turns the emitter cumulatively by 10 degrees per call.
    /// </summary>
    void RainFiring()
    {
        Bullet_Emitter.transform.rotation = Quaternion.AngleAxis(10, Vector3.forward) * Bullet_Emitter.transform.rotation;
        GameObject clone = Instantiate(selectedWeapon, Bullet_Emitter.transform.position, Bullet_Emitter.transform.rotation) as GameObject;
        Rigidbody2D rb = clone.GetComponent<Rigidbody2D>();
        rb.AddForce(Bullet_Emitter.transform.right * sendPower, ForceMode2D.Impulse);
    }

    void ResetBulletEmitter()
    {
        Bullet_Emitter.transform.rotation = Temp_Bullet_Emitter;
    }
}
