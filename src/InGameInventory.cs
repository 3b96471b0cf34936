/*
 * Builds player one's weapon selector as a vertical list of buttons: one for the basic shell, then
 * one per weapon prefab with a nonzero count in PlayerControl. The list snaps so that the button
 * nearest a centre marker is brought to a set offset. Other code must call SetupInventory. It
 * sizes the grid cells, creates buttons with click handlers, and schedules CompleteSetup one
 * second later, which gathers the buttons and turns on snapping in Update. StartDrag and EndDrag
 * pause snapping while the list is dragged. A click writes the weapon name and id to PlayerControl
 * and shows the weapon's sprite and count.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;

public class InGameInventory : MonoBehaviour {

    public GameObject buttonPrefab;
    public Transform buttonContainer;
    public Image currentWeaponImage;
    public Text weaponAmount;
    public RectTransform panel;
    public Button[] bttn;
    public RectTransform center;
    public int idcheck;
    GameObject go;
    private float panelHeight;
    private bool setupComplete;
    private WeaponItem item;
    private float[] distance;
    private bool dragging = false;
    private int bttnDistance;
    private int minButtonNum;
    private float minDistance;
    private Vector2 newPosition;
    int nextButtonId = 1;
    float buttonCount = 1;
    float width;

    public void SetupInventory()
    {
        // Cells are square with a side equal to the container width. CompleteSetup reuses that
        // width as the spacing between buttons.
        width = gameObject.GetComponent<RectTransform>().rect.width;
        Vector2 cellSize = new Vector2(width, width);
        gameObject.GetComponent<GridLayoutGroup>().cellSize = cellSize;

        // The basic shell always gets the first button, with id 1, whatever its count.
        GameObject startShell = Resources.Load<GameObject>("Prefab/Weapons/01-Basic Shell");
        GameObject button = Instantiate(buttonPrefab) as GameObject;
        button.gameObject.name = "Weapon Button" + nextButtonId;
        button.transform.SetParent(buttonContainer, false);
        button.GetComponent<InGameItemDisplay>().item = startShell.GetComponent<WeaponItem>();
        button.GetComponent<ButtonActiveScript>().buttonName = "01-Basic Shell";
        item = button.GetComponent<InGameItemDisplay>().item;
        button.transform.GetChild(0).GetComponent<Image>().sprite = item.sprite;

        string filename = startShell.name;
        // Copies held in locals, so the handler keeps this id and name rather than later values of
        // nextButtonId.
        int shellId = nextButtonId;

        button.GetComponent<Button>().onClick.AddListener(() => { OnButtonClick(shellId, filename); });
        nextButtonId++;

        GameObject[] objs = Resources.LoadAll<GameObject>("Prefab/Weapons");
        foreach(GameObject prefab in objs)
        {
            int weaponamt = PlayerControl.Instance.weapon[prefab.name];
            // Only weapons with a nonzero count, bar the basic shell added above, get a button;
            // each keeps the id it was created with.
            if (weaponamt != 0 && prefab.name != "01-Basic Shell")
            {
                go = Instantiate(buttonPrefab) as GameObject;
                go.gameObject.name = "Weapon Button" + nextButtonId;
                go.transform.SetParent(buttonContainer, false);
                go.GetComponent<InGameItemDisplay>().item = prefab.GetComponent<WeaponItem>();
                go.GetComponent<ButtonActiveScript>().buttonName = prefab.name;
                item = go.GetComponent<InGameItemDisplay>().item;
                go.transform.GetChild(0).GetComponent<Image>().sprite = item.sprite;
                

                string fname = prefab.name;
                int sendId = nextButtonId;

                go.GetComponent<Button>().onClick.AddListener(() => { OnButtonClick(sendId, fname); });
                nextButtonId++;
                buttonCount++;


            }
        }

        // Until CompleteSetup runs a second later, setupComplete stays false and Update does
        // nothing.
        Invoke("CompleteSetup", 1);
    }

    public void OnButtonClick(int id, string filename)
    {
        // The weapon is loaded by prefab name. The count shown is read at click time, so it
        // reflects the current amount.
        item = Resources.Load<WeaponItem>("Prefab/Weapons/" + filename);
        currentWeaponImage.sprite = item.sprite;
        int weaponamt = PlayerControl.Instance.weapon[filename];
        weaponAmount.text = "" + weaponamt;
        PlayerControl.Instance.weaponName = filename;
        PlayerControl.Instance.weaponId = id;

    }
    void CompleteSetup()
    {
        // Collects every Button under this object in hierarchy order. Those indices are the ones
        // Update snaps to.
        bttn = GetComponentsInChildren<Button>();
        int buttons = bttn.Length;

        distance = new float[buttons];
        bttnDistance = (int)width;

        // The list scrolls back to y = 0, the snap target for index 0.
        Vector2 resetscrollbuttons = new Vector2(panel.anchoredPosition.x, 0f);
        panel.anchoredPosition = resetscrollbuttons;

        setupComplete = true;
    }
    void Update()
    {
        if (setupComplete)
        {
            for (int a = 0; a < bttn.Length; a++)
            {
                // Vertical world-space distance from the centre marker to each button.
                distance[a] = Mathf.Abs(center.transform.position.y - bttn[a].transform.position.y);
            }
            minDistance = Mathf.Min(distance);
            for (int a = 0; a < bttn.Length; a++)
            {
                // The loop does not stop at the first match, so if distances tie, the last button
                // wins.
                if (minDistance == distance[a])
                {
                    minButtonNum = a;
                }
            }
            if (!dragging)
            {
                // The target anchored y is the index times the button width, e.g. width 80 and
                // nearest index 2 give 160.
                LerpToBttn(minButtonNum * bttnDistance);
            }
        }
    }

    void LerpToBttn(int position)
    {
        // Each frame the panel moves a share deltaTime * 5 of the remaining gap, e.g. at 60 fps
        // about 0.083, so going from 0 to 160 the first step reaches about 13.3 and later steps
        // shrink.
        float newY = Mathf.Lerp(panel.anchoredPosition.y, position, Time.deltaTime * 5f);
        newPosition = new Vector2(panel.anchoredPosition.x, newY);
        panel.anchoredPosition = newPosition;
    }

    public void StartDrag()
    {
        dragging = true;
    }
    public void EndDrag()
    {
        dragging = false;
    }
}
