/*
 * Runs player two's add-on button. After AddOnBtnSetup has run, Update shows the sprite for the
 * chosen add-on (1 shield, 2 flares, 3 guide) and binds the click to the matching Activate method.
 * It also re-enables the button and fills the cooldown image as the cooldown runs out. Each
 * Activate method disables the button and sets a cooldown end time of 90, 60 or 45 seconds. The
 * guide also opens a 5-second window in which Update fires guide shots from the gun.
 */
using UnityEngine;
using UnityEngine.UI;

public class AddOnBtnHSP2 : MonoBehaviour {

	Button btn;
	int addon;
	GameObject player;
	bool pushedbtn;
	/// <summary>
	/// Time.time at which the current cooldown ends; pushedbtn marks that the button is waiting for
	/// that moment to re-enable.
	/// </summary>
	float _btncooldown;
	float coolDown;
	Slider power;
	float _laserTime;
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
		addon = PlayerControlP2.Instance.addon;
		player = GameObject.FindGameObjectWithTag ("Player Two");
		power = GameObject.Find ("PowerSliderP2").GetComponent<Slider>();
		setupComplete = true;
		flareEmitter = player.transform.Find ("FlareLaunchP2").gameObject;
		GameObject barrelPiv = player.transform.Find ("BarrelPivotP2").gameObject;
		GameObject barrelNew = barrelPiv.transform.Find ("BarrelP2").gameObject;
		bulletEmitter = barrelNew.transform.Find ("GunP2").gameObject;
	}

	// Update is called once per frame
	void Update () {
		if (setupComplete) {
			if (addon == 1) {
				btn.GetComponent<Image> ().sprite = btnShield;
				// Listeners are cleared before adding, so although this runs every frame the
				// button keeps a single handler.
				GetComponent<Button> ().onClick.RemoveAllListeners ();
				GetComponent<Button> ().onClick.AddListener (delegate {
					ActivateShield ();
				});

				if (pushedbtn && Time.time >= _btncooldown) {
					btn.GetComponent<Button> ().interactable = true;
					pushedbtn = false;
				}
				if (Time.time < _btncooldown) {
					// Fill rises from 0 to 1 over the 90-second cooldown: with 30 seconds left, 1
					// - 30/90 = 0.67. It stops updating once the cooldown has passed.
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
				// Any id other than 1 to 3 only gets the inactive sprite; no click handler is
				// bound here.
				btn.GetComponent<Image> ().sprite = btnInactive;
			}

			// At most one shot per 0.1 seconds while the window is open, so a 5-second window
			// gives about 50 shots. Each is pushed along the gun's right axis with the power
			// slider value as impulse.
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
	/// In multiplayer the add-on is sent to the other side before the shield is raised on
	/// HealthScriptP2; offline too.
	/// </summary>
	public void ActivateShield(){
		if (TurnControl.Instance.multiplayer) {
			HealthScriptP2 playerShield = player.GetComponent<HealthScriptP2>();
			MultiplayerController.Instance.SendAddonData (addon);
			playerShield.shield = true;
		}else{
			HealthScriptP2 playerShield = player.GetComponent<HealthScriptP2>();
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
		// Ten flares 0.05 seconds apart, each turning the emitter 10 degrees first; ResetFlare at
		// 0.55 seconds turns it back by the 100 degrees added.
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
		flreBullet.AddForce (flareEmitter.transform.up * 75, ForceMode2D.Impulse);
	}

	void ResetFlare(){
		flareEmitter.transform.rotation = Quaternion.AngleAxis (-100f, transform.up) * flareEmitter.transform.rotation;
	}

	public void ActivateGuides(){
		GameObject weapon = Resources.Load ("Prefab/Weapons/" + PlayerControlP2.Instance.weaponName) as GameObject;
		float weaponMass = weapon.GetComponent<WeaponItem> ().mass;
		// Sets the mass on the laserGuide prefab itself, so every guide shot instantiated from it
		// carries the mass of the loaded weapon's prefab.
		laserGuide.GetComponent<Rigidbody2D> ().mass = weaponMass;
		btn.GetComponent<Button>().interactable = false;
		_btncooldown = Time.time + 45;
		pushedbtn = true;
		_laserTime = Time.time + 5;
		showLaser = true;
	}
}
