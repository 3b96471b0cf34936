using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Builds a vertical, snapping weapon picker for the player's in-game inventory. SetupInventory, or
/// ResetInventory without the basic shell, adds one button per weapon prefab found in Resources,
/// and each button's click handler writes the chosen weapon into PlayerControl. One second later
/// CompleteSetup collects the buttons and sets setupComplete. From then on Update finds the button
/// nearest the center marker and eases the panel toward it. Easing pauses between StartDrag and
/// EndDrag.
/// </summary>
public class InGameInventoryVSComp : MonoBehaviour {

	public GameObject buttonPrefab;
	public Transform buttonContainer;

	/// <summary>
	/// Starts at 1, so the basic shell always gets id 1 in SetupInventory, and each later button
	/// gets the next number.
	/// </summary>
	private int nextButtonId = 1; // Id Check
	private float weaponsFilled = 1; // Wepon Filled
	public Image currentWeaponImage;
	public Text weaponAmount;

	private WeaponItem item;

	public int idcheck;

	GameObject go;

	/// <summary>
	/// Never assigned; only width is used for layout and snapping.
	/// </summary>
	private float panelHeight;
	private float width;

	public void SetupInventory() {
		// Makes the grid cells square at the panel's width. The same width becomes the snap
		// spacing in CompleteSetup.
		width = gameObject.GetComponent<RectTransform>().rect.width;
		Vector2 vect = new Vector2(width, width);
		gameObject.GetComponent<GridLayoutGroup> ().cellSize = vect;
		// The basic shell is added first and unconditionally, whatever the player owns of it.
		GameObject load = Resources.Load<GameObject> ("Prefab/Weapons/01-Basic Shell");
		GameObject basicButton = (GameObject)Instantiate (buttonPrefab);
		basicButton.gameObject.name = "Weapon Button" + nextButtonId;
		basicButton.transform.SetParent (buttonContainer, false);
		basicButton.GetComponent<InGameItemDisplay> ().item = load.GetComponent<WeaponItem>();
		basicButton.GetComponent<ButtonActiveScript> ().buttonName = "01-Basic Shell";
		item = basicButton.GetComponent<InGameItemDisplay> ().item;
		basicButton.transform.GetChild (0).GetComponent<Image> ().sprite = item.sprite;

		string filename = load.name;
		// Copying into locals gives each listener its own id and name instead of sharing one
		// changing variable.
		int shellId = nextButtonId;
		basicButton.GetComponent<Button> ().onClick.AddListener (() => {OnButtonClick(shellId, filename);});
		nextButtonId++;

		GameObject[] results = Resources.LoadAll<GameObject>("Prefab/Weapons");
			for (int f = 0; f < results.Length; f++) {
			// A count of zero hides the weapon. The basic shell is skipped because it was already
			// added above.
			int val = PlayerControl.Instance.weapon[results[f].name];
				if (val != 0 && results[f].name != "01-Basic Shell") {
				go = (GameObject)Instantiate (buttonPrefab);
					go.gameObject.name = "Weapon Button" + nextButtonId;
					go.transform.SetParent (buttonContainer, false);
					go.GetComponent<InGameItemDisplay> ().item = results[f].GetComponent<WeaponItem>();
						go.GetComponent<ButtonActiveScript> ().buttonName = results[f].name;
					item = go.GetComponent<InGameItemDisplay> ().item;
						go.transform.GetChild (0).GetComponent<Image> ().sprite = item.sprite;
					string fname = results[f].name;
					int sendId = nextButtonId;
					go.GetComponent<Button> ().onClick.AddListener (() => {OnButtonClick(sendId, fname);});
					nextButtonId++;
					weaponsFilled++;
				}
			}
		// The one-second delay gives the layout time to position the new buttons before
		// CompleteSetup reads them.
		Invoke ("CompleteSetup", 1);
	}

	public void ResetInventory() {
		width = gameObject.GetComponent<RectTransform>().rect.width;
		Vector2 vect = new Vector2(width, width);
		gameObject.GetComponent<GridLayoutGroup> ().cellSize = vect;
		// The extra increment makes these button ids skip one number. This method adds buttons
		// without removing earlier ones and without the basic shell.
		nextButtonId++;
		GameObject[] results = Resources.LoadAll<GameObject>("Prefab/Weapons");
		for (int f = 0; f < results.Length; f++) {
			int val = PlayerControl.Instance.weapon[results[f].name];
			if (val != 0 && results[f].name != "01-Basic Shell") {
				go = (GameObject)Instantiate (buttonPrefab);
				go.gameObject.name = "Weapon Button" + nextButtonId;
				go.transform.SetParent (buttonContainer, false);
				go.GetComponent<InGameItemDisplay> ().item = results[f].GetComponent<WeaponItem>();
					go.GetComponent<ButtonActiveScript> ().buttonName = results[f].name;
					item = go.GetComponent<InGameItemDisplay> ().item;
					go.transform.GetChild (0).GetComponent<Image> ().sprite = item.sprite;
				string fname = results[f].name;
				int sendId = nextButtonId;
				go.GetComponent<Button> ().onClick.AddListener (() => {OnButtonClick(sendId, fname);});
				nextButtonId++;
				weaponsFilled++;
			}
		}
		Invoke ("CompleteSetup", 1);
	}

	/// <summary>
	/// Loads the weapon by prefab name to show its sprite and owned count. It then records the name
	/// and button id in PlayerControl as the current weapon.
	/// </summary>
	public void OnButtonClick(int id, string filename) {
		item = Resources.Load<WeaponItem>("Prefab/Weapons/" + filename);
		currentWeaponImage.sprite = item.sprite;
		int weaponamt = PlayerControl.Instance.weapon[filename];
		weaponAmount.text = "" + weaponamt;
		PlayerControl.Instance.weaponName = filename;
		PlayerControl.Instance.weaponId = id;
	}

	public RectTransform panel;
	public Button[] bttn;
	public RectTransform center;
	private float[] distance;
	private bool dragging = false; // making sure the motion only happens when not dragging with finger
	private int bttnDistance;
	private int minButtonNum;
	private float minDistance;


	private void CompleteSetup() {
		// Includes every Button under this object, in hierarchy order. An index in this array
		// times bttnDistance is the panel offset that centers that button.
		bttn = GetComponentsInChildren<Button> ();
		int bttnLength = bttn.Length;
		// Sized to match bttn, so Update can index both arrays with the same i.
		distance = new float[bttnLength];
		bttnDistance = (int)width;

		Vector2 temp = new Vector2(panel.anchoredPosition.x, 0);
		// Resets the panel's y to 0 and keeps its x, so snapping starts from the first button.
		panel.anchoredPosition = temp;
		setupComplete = true;
	}
	private bool setupComplete; //used to wait until the buttons are all in position


	private void Update() {
		if (setupComplete) {
			for (int i = 0; i < bttn.Length; i++) {

				distance[i] = Mathf.Abs (center.transform.position.y - bttn [i].transform.position.y);
				// ^getting the distance between each button
			}

			// Mathf.Min over the whole array; only vertical distance counts.
			minDistance = Mathf.Min (distance); //getting the min distance between the buttons and setting it to the variable


			for (int i = 0; i < bttn.Length; i++) {

				// There is no break, so if two buttons tie, the later index wins.
				if (minDistance == distance [i]) {
					minButtonNum = i;
				}
			}


			if (!dragging) {
				// Example: with width 120, the nearest button at index 3 pulls the panel toward y
				// 360.
				LerpToBttn (minButtonNum * bttnDistance);
			}
		}
	}

	Vector2 newPosition;
	void LerpToBttn(int position) {

		// Moves a fraction of the remaining gap each frame, about 0.083 at 60 fps. A jump from 0
		// to 240 first steps about 20, then slows as it nears the target.
		float newY = Mathf.Lerp (panel.anchoredPosition.y, position, Time.deltaTime * 5f);
		// ^ vector objects used to Lerp and set new Y position and keep X the same


		newPosition = new Vector2(panel.anchoredPosition.x, newY);
		panel.anchoredPosition = newPosition;

	}

	public void StartDrag() {
		dragging = true;
	}

	public void EndDrag() {
		dragging = false;

	}

}
