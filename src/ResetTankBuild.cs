/*
 * Puts the tank preview back to the grey skin and transparent decal and stores those names in
 * SaveTankBuild.Instance, without writing them to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResetTankBuild : MonoBehaviour {

	public string tankColor;
	public string tankDecal;
	public Image tank;
	public Image decal;

	public void ResetTank(){
		tank.sprite = Resources.Load<Sprite> ("TankSkinIcon/" + "00-Grey-Tank");
		decal.sprite = Resources.Load<Sprite> ("Decal/" + "00-Decal-Transparent");
		SaveTankBuild.Instance.tankColor = "00-Grey-Tank";
		SaveTankBuild.Instance.tankDecal = "00-Decal-Transparent";
	}

}
