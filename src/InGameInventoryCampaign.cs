/*
 * Builds the campaign weapon selector: a basic shell button, then one button per weapon prefab
 * with a nonzero count in GlobalControl's weaponinv. It also copies every count into
 * PlayerControl's weapon table. Other code calls SetupInventory, which sizes the grid, creates the
 * buttons and schedules CompleteSetup one second later. CompleteSetup gathers the buttons and
 * enables the snap scrolling that Update performs toward the button nearest the centre marker.
 * Drag calls pause snapping. A click stores the weapon name and id in PlayerControl and shows the
 * sprite and the campaign count.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;

public class InGameInventoryCampaign : MonoBehaviour {

    public GameObject buttonPrefab;
    public Transform buttonContainer;
    public Image currentWeaponImage;
    public Text weaponAmount;
    public GameObject tank;

    private WeaponItem item;
    public int idcheck;
    GameObject go;
    private float panelHeight;
    private bool setupComplete;
    public RectTransform panel;
    public Button[] bttn;
    public RectTransform center;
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
        // Square cells as wide as the container. The same width becomes the snap spacing in
        // CompleteSetup.
        width = gameObject.GetComponent<RectTransform>().rect.width;
        Vector2 cellSize = new Vector2(width, width);
        gameObject.GetComponent<GridLayoutGroup>().cellSize = cellSize;

        // The basic shell button is always created first, with id 1, whatever its count.
        GameObject startShell = Resources.Load<GameObject>("Prefab/Weapons/01-Basic Shell");
        GameObject button = Instantiate(buttonPrefab) as GameObject;
        button.gameObject.name = "Weapon Button" + nextButtonId;
        button.transform.SetParent(buttonContainer, false);
        button.GetComponent<InGameItemDisplay>().item = startShell.GetComponent<WeaponItem>();
        button.GetComponent<ButtonActiveScript>().buttonName = "01-Basic Shell";
        item = button.GetComponent<InGameItemDisplay>().item;
        button.transform.GetChild(0).GetComponent<Image>().sprite = item.sprite;

        string filename = startShell.name;
        // Id and name are copied into locals so that each click handler keeps its own values.
        int shellId = nextButtonId;

        button.GetComponent<Button>().onClick.AddListener(() => { OnButtonClick(shellId, filename); });
        nextButtonId++;

        GameObject[] objs = Resources.LoadAll<GameObject>("Prefab/Weapons");
        foreach(GameObject prefab in objs)
        {
            int weaponamt = GlobalControl.Instance.weaponinv[prefab.name];
            // Every prefab's count is copied, zeros included, so after setup PlayerControl.weapon
            // matches the campaign inventory for each prefab found here.
            PlayerControl.Instance.weapon[prefab.name] = weaponamt;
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

        // CompleteSetup runs after one second. Before then setupComplete is false and Update does
        // nothing.
        Invoke("CompleteSetup", 1);
    }

    public void OnButtonClick(int id, string filename)
    {
        item = Resources.Load<WeaponItem>("Prefab/Weapons/" + filename);
        currentWeaponImage.sprite = item.sprite;
        // The count shown comes from GlobalControl's inventory at click time, while the name and
        // id selection go to PlayerControl.
        int weaponamt = GlobalControl.Instance.weaponinv[filename];
        weaponAmount.text = "" + weaponamt;
        PlayerControl.Instance.weaponName = filename;
        PlayerControl.Instance.weaponId = id;

    }
    void CompleteSetup()
    {
        // Buttons are taken in hierarchy order, and their indices drive the snap target.
        bttn = GetComponentsInChildren<Button>();
        int buttons = bttn.Length;

        distance = new float[buttons];
        bttnDistance = (int)width;

        // The scroll is reset to y = 0, the target for index 0.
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
                // Vertical world distance between the centre marker and each button.
                distance[a] = Mathf.Abs(center.transform.position.y - bttn[a].transform.position.y);
            }
            minDistance = Mathf.Min(distance);
            for (int a = 0; a < bttn.Length; a++)
            {
                // There is no break, so on a tie the last matching index is chosen.
                if (minDistance == distance[a])
                {
                    minButtonNum = a;
                }
            }
            if (!dragging)
            {
                // The target y is the index times the width, e.g. width 64 and index 3 give 192.
                LerpToBttn(minButtonNum * bttnDistance);
            }
        }
    }

    void LerpToBttn(int position)
    {
        // Moves the panel a deltaTime * 5 share of the remaining gap each frame, e.g. about 0.083
        // at 60 fps, easing toward the target.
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
