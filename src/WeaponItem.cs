/*
 * Data component holding a weapon's display text, stats, cost, bundle size, sprite and id.
 */
using UnityEngine;

public class WeaponItem : MonoBehaviour
{
    public string displayName;
    public string stubName;
    public string desc;
    public float mass;
    public float maxDamage;
    public int cost;
    public int bundleAmount;
    public Sprite sprite;
    public int id;


    #region Unity Functions
    void Start()
    {

    }

    void Update()
    {

    }
    #endregion

}
