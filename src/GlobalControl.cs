/*
 * Keeps one object alive across scene loads that holds the player's saved progress and global
 * settings. Awake keeps the first instance and destroys later copies. It then builds a weapon
 * inventory keyed by the names of the prefabs under Resources/Prefab/Weapons and fills the fields
 * and weapon counts from the integer array GameSave.LoadGame returns. Other scripts read and write
 * these public fields through the static Instance, for example the repair-kit count. Update pauses
 * most scenes on Escape by showing the options panel, and shows any pending multiplayer
 * invitation.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GlobalControl : MonoBehaviour {

	/// <summary>
	/// Set by the first Awake to run; a later instance leaves it unchanged and destroys its own
	/// object.
	/// </summary>
	public static GlobalControl Instance;
	public int difficulty;
	public bool multiplayer;
	public AudioSource music;
	public AudioClip menu;
	public AudioClip match;
	public int sceneType;
	public bool setup;

	//saved
	public int wealth;
	public int playerHP;
	public int currentLevel;
	public int currentWorld;
	public int shootTime;
	public int attachment;
	public int healthInv;
    public int shield;
    public int flares;
    public int guides;
    public int stealth;
    public int haste;

	public int gameSetup;
	public int signedOut;

	public int campaignScore;
	public int mpWins;
	public int gold;

	/// <summary>
	/// Count owned per weapon, keyed by prefab name. Each loaded prefab starts at 0, and then the
	/// 19 named weapons are overwritten from save slots 7 to 25.
	/// </summary>
	public Dictionary<string, int> weaponinv;

	public string tankColor;
	public string tankDecal;

	public int splashPlayed;

	void Awake()
	{
			// Not read from the save; it starts at 0 each time the object wakes.
			splashPlayed = 0;
			if (Instance == null)
			{
					DontDestroyOnLoad(gameObject);
					Instance = this;
			}
			else if (Instance != this)
			{
					Destroy(gameObject);
			}
			weaponinv = new Dictionary<string, int> ();
			// Dictionary.Add throws when a key already exists, so the prefabs loaded from this
			// path must all have different names.
			GameObject[] weaps = Resources.LoadAll<GameObject> ("Prefab/Weapons");
			foreach (GameObject weap in weaps) {
				weaponinv.Add (weap.name, 0);
			}

			// Slots are read by fixed position, so this mapping must match the order in which the
			// save array is written.
			int[] data = GameSave.LoadGame ();
            // A save with 36 or more entries also carries gold in slot 35. A shorter one is read
            // only through slot 34, which leaves gold at its current value, and the game is then
            // saved again at the end of the else branch.
            if (36 <= data.Length)
            {
                    wealth = data[0];
                    playerHP = data[1];
                    currentLevel = data[2];
                    currentWorld = data[3];
                    shootTime = data[4];
                    attachment = data[5];
                    healthInv = data[6];
                    // Setting through the indexer adds the key when no prefab of that name was
                    // loaded, so these entries exist even without a matching prefab.
                    weaponinv["02-Advanced-Shell"] = data[7];
                    weaponinv["03-rocket"] = data[8];
                    weaponinv["04-Grenade"] = data[9];
                    weaponinv["05-CyclonBomb"] = data[10];
                    weaponinv["06-Carpet-Bomb"] = data[11];
                    weaponinv["07-LocatorBeacon"] = data[12];
                    weaponinv["08-HeatSeekerShell"] = data[13];
                    weaponinv["09-ClusterBombActual"] = data[14];
                    weaponinv["10-Napalm"] = data[15];
                    weaponinv["11-FireBall"] = data[16];
                    weaponinv["12-AirStrikeLocatorBeacon"] = data[17];
                    weaponinv["13-MeteorShowerLocatorBeacon"] = data[18];
                    weaponinv["14-StickyGrenade"] = data[19];
                    weaponinv["15-FatMan-Shell"] = data[20];
                    weaponinv["16-MirvShell"] = data[21];
                    weaponinv["17-Chain-Lightning"] = data[22];
                    weaponinv["18-MG-Missle"] = data[23];
                    weaponinv["19-FreezeBomb"] = data[24];
                    weaponinv["20-RollerBomb"] = data[25];

                    shield = data[26];
                    flares = data[27];
                    guides = data[28];
                    stealth = data[29];
                    haste = data[30];

                    gameSetup = data[31];
                    signedOut = data[32];
                    campaignScore = data[33];
                    mpWins = data[34];
                    gold = data[35];
            }
            else
            {
                wealth = data[0];
                playerHP = data[1];
                currentLevel = data[2];
                currentWorld = data[3];
                shootTime = data[4];
                attachment = data[5];
                healthInv = data[6];
                weaponinv["02-Advanced-Shell"] = data[7];
                weaponinv["03-rocket"] = data[8];
                weaponinv["04-Grenade"] = data[9];
                weaponinv["05-CyclonBomb"] = data[10];
                weaponinv["06-Carpet-Bomb"] = data[11];
                weaponinv["07-LocatorBeacon"] = data[12];
                weaponinv["08-HeatSeekerShell"] = data[13];
                weaponinv["09-ClusterBombActual"] = data[14];
                weaponinv["10-Napalm"] = data[15];
                weaponinv["11-FireBall"] = data[16];
                weaponinv["12-AirStrikeLocatorBeacon"] = data[17];
                weaponinv["13-MeteorShowerLocatorBeacon"] = data[18];
                weaponinv["14-StickyGrenade"] = data[19];
                weaponinv["15-FatMan-Shell"] = data[20];
                weaponinv["16-MirvShell"] = data[21];
                weaponinv["17-Chain-Lightning"] = data[22];
                weaponinv["18-MG-Missle"] = data[23];
                weaponinv["19-FreezeBomb"] = data[24];
                weaponinv["20-RollerBomb"] = data[25];

                shield = data[26];
                flares = data[27];
                guides = data[28];
                stealth = data[29];
                haste = data[30];

                gameSetup = data[31];
                signedOut = data[32];
                campaignScore = data[33];
                mpWins = data[34];
                GameSave.SaveGame ();
            }
        }

	void Update() {

        if (Input.GetKeyDown(KeyCode.Escape)) {
            // Build indexes 0, 5 and 6 are left out, so Escape does nothing in those scenes.
            int buildIndex = UnityEngine.SceneManagement.SceneManager.GetActiveScene ().buildIndex;
            if (buildIndex != 0 && buildIndex != 6 && buildIndex != 5) {
                // Nothing in this class sets the time scale back, so resuming has to happen
                // wherever the options panel is closed.
                Time.timeScale = 0;
                // The panel is revealed by making its CanvasGroup opaque, interactive and
                // raycast-blocking rather than by activating it. GameObject.Find only returns
                // active objects, so the panel must already be active in the scene.
                GameObject opt = GameObject.Find ("OptionsBG");
                opt.GetComponent<CanvasGroup> ().alpha = 1f;
                opt.GetComponent<CanvasGroup> ().interactable = true;
                opt.GetComponent<CanvasGroup> ().blocksRaycasts = true;
            }
        }
				// This runs every frame, so ShowInvite is called on each frame for as long as the
				// incoming invitation stays non-null.
				if (MultiplayerController.Instance.mIncomingInvitation != null) {
						MultiplayerController.Instance.ShowInvite ();
				}
		}
}
