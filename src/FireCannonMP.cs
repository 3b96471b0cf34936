/*
 * Replays Player One's shot on the opponent's side of a multiplayer match from a received power
 * and weapon number. Start builds a map from numbers to prefab names under "Prefab/MPWeapons",
 * counting from 1 in load order. Each replayed shot looks up the prefab, updates the weapon icon
 * and launches it along the emitter. Rain of Fire is recreated with the same timed follow-up
 * shells and rotation reset.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Networking;

public class FireCannonMP: MonoBehaviour
{
    public GameObject Bullet_Emitter;
    public GameObject selectedWeapon;
    private Image weaponImage;
    public Image shellSprite;
    public GameObject launchSmoke;
    private float sendPower;
    private string weaponName;
    public AudioClip shootSound;
    private Quaternion Temp_Bullet_Emitter;
    /// <summary>
    /// Weapon number to prefab name. The numbering is only meaningful if both sides load the same
    /// assets in the same order.
    /// </summary>
    private Dictionary<int, string> weapons;

    void Start()
    {
        weapons = new Dictionary<int, string>();
        GameObject[] loadWeapons = Resources.LoadAll<GameObject>("Prefab/MPWeapons");
        int count = 1;
        foreach (GameObject w in loadWeapons)
        {
            weapons.Add(count, w.name);
            count++;
        }
        // Despite its type, shellSprite holds the on-screen weapon Image, whose sprite is swapped
        // to match each received weapon.
        shellSprite = GameObject.Find("CurrentWeapon").GetComponent<Image>();
    }
    public void OpponentP1FireOnClick(float power, int shell)
    {
        SoundFXManager.instance.PlaySingle(shootSound);
        sendPower = power;
        // An unknown weapon number falls back to the basic shell name.
        if (!weapons.TryGetValue(shell, out weaponName) || weaponName == null)
        {
            weaponName = "01-Basic Shell";
        }
        selectedWeapon = Resources.Load<GameObject>("Prefab/MPWeapons/" + weaponName);
        shellSprite.sprite = selectedWeapon.GetComponent<WeaponItem>().sprite;
        Quaternion quat = Quaternion.Euler(Bullet_Emitter.transform.eulerAngles.z + 180, -90, 90);
        Instantiate(launchSmoke, Bullet_Emitter.transform.position, quat);
        Temp_Bullet_Emitter = Bullet_Emitter.transform.rotation;
        GameObject clone;
        clone = Instantiate(selectedWeapon, Bullet_Emitter.transform.position, Bullet_Emitter.transform.rotation);
        if (weaponName == "05-RainOfFireShell")
        {
            Invoke("RainFiring", 0.1f);
            Invoke("RainFiring", 0.2f);
            Invoke("RainFiring", 0.3f);
            Invoke("RainFiring", 0.4f);
            Invoke("RainFiring", 0.5f);
            Invoke("ResetBulletEmitter", 0.5f);
        }
        Rigidbody2D rb2d = clone.GetComponent<Rigidbody2D>();
        // Uses the received power rather than a local slider, so the replayed trajectory follows
        // the sender's value.
        rb2d.AddForce(Bullet_Emitter.transform.right * sendPower, ForceMode2D.Impulse);
        // Only the fired flag is set here; unlike the local cannon, no power or weapon id is
        // written to TurnControl.
        TurnControl.Instance.playerOneFired = true;
    }
    private void RainFiring()
    {
        // Adds 10 degrees per extra shell; the follow-up shells reuse the last received power and
        // prefab.
        Bullet_Emitter.transform.rotation = Quaternion.AngleAxis(10f, Vector3.forward) * Bullet_Emitter.transform.rotation;
        GameObject clone;
        clone = Instantiate(selectedWeapon, Bullet_Emitter.transform.position, Bullet_Emitter.transform.rotation);
        Rigidbody2D rb2d = clone.GetComponent<Rigidbody2D>();
        rb2d.AddForce(Bullet_Emitter.transform.right * sendPower, ForceMode2D.Impulse);
    }
    private void ResetBulletEmitter()
    {
        Bullet_Emitter.transform.rotation = Temp_Bullet_Emitter;
    }
}
