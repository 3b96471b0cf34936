/*
 * Builds the first player's tank colour picker. Awake adds one button for the look saved in
 * PlayerPrefs, then one button for each TankSkinIcon sprite. Each button's listener passes its own
 * fixed names and ids to OnButtonClick. OnButtonClick re-skins the player, the scene object named
 * Player-One-Icon and the preview, then writes both ids into TurnControl.Instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class TankGallery : MonoBehaviour {

	public GameObject buttonPrefab;
	public Transform buttonContainer;
	public GameObject player;
	public Image showTank;
	private WeaponItem item;

	/// <summary>
	/// Counts the buttons made so far; it names each button and gives the icon buttons their ids.
	/// </summary>
	int i;

	private void Awake()
	{
		// The player starts grey whatever is saved; the saved look reaches it only when that
		// button is clicked.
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
						int decalId = System.Convert.ToInt32(decaltouse);

						button.GetComponent<Button>().onClick.AddListener(()=>OnButtonClick(tankColor, decalname, sendIdPM, decalId));
		
		// The saved-choice button takes index 0, so the icon buttons start at 1 and their id is
		// their position less one: colours count from 0, as the saved button's id does.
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
						// Ids follow LoadAll order: the third icon is made with i at 3 and gets id
						// 2.
						int sendId = i - 1;

						// Grab Decal Value to send (00-Decal-Transparent)
						string decal = "00-Decal-Transparent";
						int decalId2 = 00;

						// Copies made inside the loop are captured, so each button keeps its own
						// name and id rather than the loop's last values.
						button.GetComponent<Button>().onClick.AddListener(()=>OnButtonClick(sName, decal, sendId, decalId2));
						
						i++;
		}
	}

	public void OnButtonClick(string imgname, string decal, int id, int decalId)
    {
		// One name is looked up in TankSkin for the full sprite and in TankSkinIcon for the icons,
		// so both folders need matching names.
		player.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TankSkin/" + imgname);
		player.transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Decal/" + decal);
		
		GameObject iconImg;
		iconImg = GameObject.Find("Player-One-Icon");
		iconImg.GetComponent<Image>().sprite = Resources.Load<Sprite>("TankSkinIcon/" + imgname);
		iconImg.transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("Decal/" + decal);
		
		showTank.GetComponent<Image>().sprite = Resources.Load<Sprite>("TankSkinIcon/" + imgname);
		showTank.transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("Decal/" + decal);
		TurnControl.Instance.color = id;
		TurnControl.Instance.decal = decalId;

    }
}
