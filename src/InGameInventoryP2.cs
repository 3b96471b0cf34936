/*
 * Builds player two's weapon selector: a basic shell button, then one button per weapon prefab
 * with a nonzero count in PlayerControlP2's weaponP2. Each button carries a ButtonActiveScriptP2
 * holding its weapon name. Other code calls SetupInventory. One second later CompleteSetup gathers
 * the buttons and enables Update's snapping toward the button nearest the centre marker, which
 * StartDrag and EndDrag pause. Clicking stores the weapon name and id in PlayerControlP2 and shows
 * the sprite and current count.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;

public class InGameInventoryP2 : MonoBehaviour {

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
        // Cells are made square at the container's width, and that width is also the snap spacing.
        width = gameObject.GetComponent<RectTransform>().rect.width;
        Vector2 cellSize = new Vector2(width, width);
        gameObject.GetComponent<GridLayoutGroup>().cellSize = cellSize;

        // The basic shell button always comes first, with id 1, whatever player two holds.
        GameObject startShell = Resources.Load<GameObject>("Prefab/Weapons/01-Basic Shell");
        GameObject button = Instantiate(buttonPrefab) as GameObject;
        button.gameObject.name = "Weapon Button" + nextButtonId;
        button.transform.SetParent(buttonContainer, false);
        button.GetComponent<InGameItemDisplay>().item = startShell.GetComponent<WeaponItem>();
        button.GetComponent<ButtonActiveScriptP2>().buttonName = "01-Basic Shell";
        item = button.GetComponent<InGameItemDisplay>().item;
        button.transform.GetChild(0).GetComponent<Image>().sprite = item.sprite;

        string filename = startShell.name;
        // Captured through locals so each handler sends the id and name it was built with.
        int shellId = nextButtonId;

        button.GetComponent<Button>().onClick.AddListener(() => { OnButtonClick(shellId, filename); });
        nextButtonId++;

        GameObject[] objs = Resources.LoadAll<GameObject>("Prefab/Weapons");
        foreach(GameObject prefab in objs)
        {
            int weaponamt = PlayerControlP2.Instance.weaponP2[prefab.name];
            // Only nonzero counts get a button, and the basic shell is skipped here because it
            // already has one.
            if (weaponamt != 0 && prefab.name != "01-Basic Shell")
            {
                go = Instantiate(buttonPrefab) as GameObject;
                go.gameObject.name = "Weapon Button" + nextButtonId;
                go.transform.SetParent(buttonContainer, false);
                go.GetComponent<InGameItemDisplay>().item = prefab.GetComponent<WeaponItem>();
                go.GetComponent<ButtonActiveScriptP2>().buttonName = prefab.name;
                item = go.GetComponent<InGameItemDisplay>().item;
                go.transform.GetChild(0).GetComponent<Image>().sprite = item.sprite;
                

                string fname = prefab.name;
                int sendId = nextButtonId;

                go.GetComponent<Button>().onClick.AddListener(() => { OnButtonClick(sendId, fname); });
                nextButtonId++;
                buttonCount++;


            }
        }

        // Snapping starts only after CompleteSetup runs one second later.
        Invoke("CompleteSetup", 1);
    }

    public void OnButtonClick(int id, string filename)
    {
        item = Resources.Load<WeaponItem>("Prefab/Weapons/" + filename);
        currentWeaponImage.sprite = item.sprite;
        // The count is read from player two's table at click time.
        int weaponamt = PlayerControlP2.Instance.weaponP2[filename];
        weaponAmount.text = "" + weaponamt;
        PlayerControlP2.Instance.weaponName = filename;
        PlayerControlP2.Instance.weaponId = id;

    }
    void CompleteSetup()
    {
        // Buttons are taken in hierarchy order, and their indices set the snap target.
        bttn = GetComponentsInChildren<Button>();
        int buttons = bttn.Length;

        distance = new float[buttons];
        bttnDistance = (int)width;

        // The scroll resets to y = 0, the target for index 0.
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
                // Vertical world distance from the centre marker to each button.
                distance[a] = Mathf.Abs(center.transform.position.y - bttn[a].transform.position.y);
            }
            minDistance = Mathf.Min(distance);
            for (int a = 0; a < bttn.Length; a++)
            {
                // Without a break, a tie picks the last matching index.
                if (minDistance == distance[a])
                {
                    minButtonNum = a;
                }
            }
            if (!dragging)
            {
                // The target y is the index times the width, e.g. width 100 and index 1 give 100.
                LerpToBttn(minButtonNum * bttnDistance);
            }
        }
    }

    void LerpToBttn(int position)
    {
        // Each frame covers a deltaTime * 5 share of the remaining distance, e.g. about 0.083 at
        // 60 fps, so the panel eases in.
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
