/*
 * Holds the chosen tank skin and decal names. On start it loads the names from PlayerPrefs and
 * shows the matching sprites, falling back to the grey tank and transparent decal. SaveTank writes
 * the current names back.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaveTankBuild : MonoBehaviour {

	public static SaveTankBuild Instance;

	public string tankColor;
	public string tankDecal;
	public Image tank;
	public Image decal;

	// Use this for initialization
	void Start () {
		
		// The first instance to start becomes Instance; later ones leave it pointing at the first.
		if(Instance == null){
			Instance = this;
		}

		if (PlayerPrefs.HasKey ("TankColor")) {
			tankColor = PlayerPrefs.GetString ("TankColor");
			tank.sprite = Resources.Load<Sprite> ("TankSkinIcon/" + tankColor);
		} else {
			tank.sprite = Resources.Load<Sprite> ("TankSkinIcon/" + "00-Grey-Tank");
		}

		if (PlayerPrefs.HasKey ("TankDecal")) {
			tankDecal = PlayerPrefs.GetString ("TankDecal");
			decal.sprite = Resources.Load<Sprite>("Decal/" + tankDecal);
		} else {
			decal.sprite = Resources.Load<Sprite>("Decal/" + "00-Decal-Transparent");
		}

	}
	
	public void SaveTank () {

		PlayerPrefs.SetString ("TankColor", tankColor);
		PlayerPrefs.SetString ("TankDecal", tankDecal);

	}

}
