/*
 * Runs player one's add-on button in the mode against the computer, reading the add-on from
 * PlayerControl and the emitters from the object tagged Player One. Update stays idle until
 * AddOnBtnSetup runs. After that it keeps the button's sprite and single click handler matched to
 * the add-on, and tracks the cooldown each Activate method starts. While a guide window is open,
 * Update also fires guide shots.
 */
using UnityEngine;
using UnityEngine.UI;

public class AddOnBtnVsPC : MonoBehaviour {

	Button btn;
	int addon;
	GameObject player;
	bool pushedbtn;
	/// <summary>
	/// End time of the running cooldown, compared against Time.time each frame.
	/// </summary>
	float _btncooldown;
	float coolDown;
	Slider power;
	float _laserTime;
	/// <summary>
	/// Earliest time the next guide shot may be fired; _laserTime closes the whole guide window.
	/// </summary>
	float _laserPulse;
	bool showLaser;
	bool setupComplete;
	GameObject flareEmitter;
	GameObject bulletEmitter;

	//sprites
	public Sprite btnShield;
	public Sprite btnFlare;
	public Sprite btnGuide;
	public Sprite btnInactive;

	public GameObject flare;

	public GameObject laserGuide;

	public Image coolDownTimer;
		
	// Use this for setup
	public void AddOnBtnSetup() {
		btn = GetComponent<Button> ();
		addon = PlayerControl.Instance.addon;
		player = GameObject.FindGameObjectWithTag ("Player One");
		power = GameObject.Find ("PowerSlider").GetComponent<Slider>();
		setupComplete = true;
		flareEmitter = player.transform.Find ("FlareLaunch").gameObject;
		GameObject barrelPiv = player.transform.Find ("BarrelPivot").gameObject;
		GameObject barrelNew = barrelPiv.transform.Find ("Barrel").gameObject;
		bulletEmitter = barrelNew.transform.Find ("Gun").gameObject;
	}


	// Update is called once per frame
	void Update () {
		if (setupComplete) {
			if (addon == 1) {
				btn.GetComponent<Image> ().sprite = btnShield;
				// Clearing first keeps exactly one listener even though this is re-registered
				// every frame.
				GetComponent<Button> ().onClick.RemoveAllListeners ();
				GetComponent<Button> ().onClick.AddListener (delegate {
					ActivateShield ();
				});

				if (pushedbtn && Time.time >= _btncooldown) {
					btn.GetComponent<Button> ().interactable = true;
					pushedbtn = false;
				}
				if (Time.time < _btncooldown) {
					// Fill fraction of the elapsed cooldown: 45 seconds left of 90 gives 1 - 45/90
					// = 0.5.
					coolDown = 1 - (_btncooldown - Time.time) / 90;
					coolDownTimer.fillAmount = coolDown;
				}
			} else if (addon == 2) {
				btn.GetComponent<Image> ().sprite = btnFlare;
				GetComponent<Button> ().onClick.RemoveAllListeners ();
				GetComponent<Button> ().onClick.AddListener (delegate {
					ActivateFlares ();
				});

				if (pushedbtn && Time.time >= _btncooldown) {
					btn.GetComponent<Button> ().interactable = true;
					pushedbtn = false;
				}
				if (Time.time < _btncooldown) {
					// Same fill for the 60-second flare cooldown: 15 seconds left gives 0.75.
					coolDown = 1 - (_btncooldown - Time.time) / 60;
					coolDownTimer.fillAmount = coolDown;
				}
			} else if (addon == 3) {
				btn.GetComponent<Image> ().sprite = btnGuide;
				GetComponent<Button> ().onClick.RemoveAllListeners ();
				GetComponent<Button> ().onClick.AddListener (delegate {
					ActivateGuides ();
				});

				if (pushedbtn && Time.time >= _btncooldown) {
					btn.GetComponent<Button> ().interactable = true;
					pushedbtn = false;
				}
				if (Time.time < _btncooldown) {
					coolDown = 1 - (_btncooldown - Time.time) / 45;
					coolDownTimer.fillAmount = coolDown;
				}
			} else {
				btn.GetComponent<Image> ().sprite = btnInactive;
			}

			// Fires one guide shot per 0.1-second pulse, with impulse set by the power slider,
			// until _laserTime passes.
			if (showLaser && Time.time < _laserTime && Time.time >= _laserPulse) {
				_laserPulse = Time.time + 0.1f;
				GameObject laserShot = Instantiate (laserGuide, bulletEmitter.transform.position, bulletEmitter.transform.rotation) as GameObject;
				Rigidbody2D simShell = laserShot.GetComponent<Rigidbody2D> ();
				simShell.AddForce (bulletEmitter.transform.right * power.value, ForceMode2D.Impulse);
			}
			if (Time.time >= _laserTime) {
				showLaser = false;
			}
		}
	}
	/// <summary>
	/// Raises the shield on the player's HealthScript, sending the add-on id through
	/// MultiplayerController first when in multiplayer, then disables the button for 90 seconds.
	/// </summary>
	public void ActivateShield(){
		if (TurnControl.Instance.multiplayer) {
			HealthScript playerShield = player.GetComponent<HealthScript>();
			MultiplayerController.Instance.SendAddonData (addon);
			playerShield.shield = true;
		}else{
			HealthScript playerShield = player.GetComponent<HealthScript>();
			playerShield.shield = true;
		}
		btn.GetComponent<Button>().interactable = false;
		_btncooldown = Time.time + 90;
		pushedbtn = true;

	}

	public void ActivateFlares(){
		btn.GetComponent<Button>().interactable = false;
		_btncooldown = Time.time + 60;
		pushedbtn = true;
		// Invoke calls are queued on this component; FireFlare rotates the emitter 10 degrees
		// before each of the ten shots, and ResetFlare subtracts the 100-degree total.
		Invoke ("FireFlare", 0.05f);
		Invoke ("FireFlare", 0.1f);
		Invoke ("FireFlare", 0.15f);
		Invoke ("FireFlare", 0.2f);
		Invoke ("FireFlare", 0.25f);
		Invoke ("FireFlare", 0.3f);
		Invoke ("FireFlare", 0.35f);
		Invoke ("FireFlare", 0.4f);
		Invoke ("FireFlare", 0.45f);
		Invoke ("FireFlare", 0.5f);
		Invoke ("ResetFlare", 0.55f);

	}

	void FireFlare(){		
		flareEmitter.transform.rotation = Quaternion.AngleAxis (10f, transform.up) * flareEmitter.transform.rotation;
		GameObject flaregun = Instantiate (flare, flareEmitter.transform.position, flareEmitter.transform.rotation) as GameObject;

		Rigidbody2D flreBullet = flaregun.GetComponent<Rigidbody2D> ();		
		// Each flare is launched with an impulse of 75 along the emitter's up axis after its
		// rotation.
		flreBullet.AddForce (flareEmitter.transform.up * 75, ForceMode2D.Impulse);
	}

	void ResetFlare(){
		flareEmitter.transform.rotation = Quaternion.AngleAxis (-100f, transform.up) * flareEmitter.transform.rotation;
	}

	public void ActivateGuides(){
		GameObject weapon = Resources.Load ("Prefab/Weapons/" + PlayerControl.Instance.weaponName) as GameObject;
		float weaponMass = weapon.GetComponent<WeaponItem> ().mass;
		// Guide shots take the loaded weapon's mass, copied onto the prefab before any shot is
		// created.
		laserGuide.GetComponent<Rigidbody2D> ().mass = weaponMass;
		btn.GetComponent<Button>().interactable = false;
		_btncooldown = Time.time + 45;
		pushedbtn = true;
		_laserTime = Time.time + 5;
		showLaser = true;
	}
}
