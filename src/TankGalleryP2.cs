/*
 * Adds a button in Start for each TankSkinIcon sprite, with no decals and no saved-choice button.
 * A click shows the sprite's name and re-skins the player, the Player-Two-Icon object and the
 * preview. It also stores the id in idcheck and in TurnControl.Instance.color2.
 */
using UnityEngine;
using UnityEngine.UI;

public class TankGalleryP2 : MonoBehaviour {

	public GameObject buttonPrefab;
	public Transform buttonContainer;
	public GameObject player;
	public Image showTank;
	private WeaponItem item;
	public Text tankName;

	int i;
	/// <summary>
	/// Holds the id of the last clicked button.
	/// </summary>
	public int idcheck;

	private void Start()
	{
		
		var sprites = Resources.LoadAll<Sprite>("TankSkinIcon");
		
		foreach (var sprite in sprites)
		{
						
						var button = Instantiate(buttonPrefab) as GameObject;
						
						button.gameObject.name = "Color Button" + i;
						button.transform.SetParent(buttonContainer, false);
						button.transform.GetChild(0).GetComponent<Image>().sprite = sprite;
						
						string sName = sprite.name;
						// Ids here start at 0 with the first icon, since no saved button comes
						// first.
						int sendId = i;
						button.GetComponent<Button>().onClick.AddListener(()=>OnButtonClick(sName, sendId));
						
						i++;
		}
	}

	public void OnButtonClick(string imgname, int id)
    {
		tankName.text = imgname;
		player.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TankSkin/" + imgname);
		idcheck = id;

		GameObject iconImg;
		iconImg = GameObject.Find("Player-Two-Icon");
		iconImg.GetComponent<Image>().sprite = Resources.Load<Sprite>("TankSkinIcon/" + imgname);

		showTank.GetComponent<Image>().sprite = Resources.Load<Sprite>("TankSkinIcon/" + imgname);
		TurnControl.Instance.color2 = id;

    }
}
