/*
 * Fills a button container in Awake for the second player's look: first a button for the look
 * saved in PlayerPrefs, then one button for each TankSkinIcon sprite with a transparent decal.
 * Each listener passes its fixed names and ids to OnButtonClick. OnButtonClick re-skins the
 * player, the object named Player-Two-Icon and the preview, and stores the ids in
 * TurnControl.Instance's color2 and decal2.
 */
using UnityEngine;
using UnityEngine.UI;

public class TankGalleryHS : MonoBehaviour {

	public GameObject buttonPrefab;
	public Transform buttonContainer;
	public GameObject player;
	public Image showTank;
	private WeaponItem item;

	/// <summary>
	/// Running button index: 0 for the saved-look button, then counting up from 1 for the icons.
	/// </summary>
	int i;

	private void Awake()
	{
		// Grey is shown on the player from the start; the saved look is applied only through a
		// click.
		player.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TankSkin/00-Grey-Tank");
		player.transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Decal/00-Decal-Transparent");
		
		// With no look saved, the grey tank and the transparent decal stand in, as on a first start.
		string tankColor = PlayerPrefs.GetString("TankColor", "00-Grey-Tank");
		string decalname = PlayerPrefs.GetString("TankDecal", "00-Decal-Transparent");
		GameObject button = Instantiate(buttonPrefab) as GameObject;
						
						button.gameObject.name = "Color Button" + i;
						button.transform.SetParent(buttonContainer, false);
						button.transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("TankSkinIcon/" + tankColor);
						button.transform.GetChild(1).GetComponent<Image>().sprite = Resources.Load<Sprite>("Decal/" + decalname);
						
						// Grab color id (top)
						string colortouse = tankColor.Substring(0, 2);
						int sendIdPM = System.Convert.ToInt32(colortouse);

						// Grab decal id (bottom)
						string decaltouse = decalname.Substring(0, 2);
						// Both ids come from the two leading digits, so a saved name shorter than
						// two characters, or not starting with digits, throws here or above.
						int decalId = System.Convert.ToInt32(decaltouse);

						button.GetComponent<Button>().onClick.AddListener(()=>OnButtonClick(tankColor, decalname, sendIdPM, decalId));
		
		// Index 0 belongs to the saved-choice button, so the icon buttons are numbered from 1; their
		// ids count colours from 0, as the saved button's id does.
		i++;
		
		var sprites = Resources.LoadAll<Sprite>("TankSkinIcon");
		
		foreach (var sprite in sprites)
		{
						
						button = Instantiate(buttonPrefab) as GameObject;
						
						button.gameObject.name = "Color Button" + i;
						button.transform.SetParent(buttonContainer, false);
						button.transform.GetChild(0).GetComponent<Image>().sprite = sprite;
						button.transform.GetChild(1).GetComponent<Image>().sprite = Resources.Load<Sprite>("Decal/00-Decal-Transparent");
						
						string sName = sprite.name;
						// With a three-icon folder the buttons get ids 0, 1 and 2, in the order
						// LoadAll returns them.
						int sendId = i - 1;

						// Grab Decal Value to send (00-Decal-Transparent)
						string decal = "00-Decal-Transparent";
						int decalId2 = 00;

						// The lambda captures this iteration's sName and sendId, not the shared
						// counter i, so later increments don't change it.
						button.GetComponent<Button>().onClick.AddListener(()=>OnButtonClick(sName, decal, sendId, decalId2));
						
						i++;
		}
	}

	public void OnButtonClick(string imgname, string decal, int id, int decalId)
    {
		player.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TankSkin/" + imgname);
		player.transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Decal/" + decal);
		
		GameObject iconImg;
		// The icon object is looked up by name on every click, so it must exist in the scene at
		// that moment.
		iconImg = GameObject.Find("Player-Two-Icon");
		iconImg.GetComponent<Image>().sprite = Resources.Load<Sprite>("TankSkinIcon/" + imgname);
		iconImg.transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("Decal/" + decal);
		
		showTank.GetComponent<Image>().sprite = Resources.Load<Sprite>("TankSkinIcon/" + imgname);
		showTank.transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("Decal/" + decal);
		// These go into the second player's slots; TankGallery writes color and decal instead.
		TurnControl.Instance.color2 = id;
		TurnControl.Instance.decal2 = decalId;

    }
}
