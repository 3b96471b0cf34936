/*
 * Inspector-set data for one paint: name, sku, file, image, gold price and ownership flags.
 */
using UnityEngine;

public class PaintDetails : MonoBehaviour {

    public string paintName;
    public string sku;
    public string filename;
    public Sprite paintImage;
    public int goldValue;
    public bool free;
    public bool purchased;

}
