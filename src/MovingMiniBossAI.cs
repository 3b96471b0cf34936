/*
 * Runs a mini boss that drives back and forth and shells the object tagged "Player One". Each
 * frame, if the boss is on camera, the target is not stealthed, the cooldown has passed and no
 * disruption is pending, it works out a launch power for a 30-degree arc, scales it by a random
 * factor between min and max, and fires the same shell prefab from three cannons at 0, 0.5 and 1
 * s. An image fills as the cooldown runs, and a disruption flag on TurnControl restarts the
 * cooldown once. Movement swaps direction every 5 s.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MovingMiniBossAI : MonoBehaviour {

	public GameObject cannonOne;
	public GameObject cannonTwo;
	public GameObject cannonThree;
	GameObject Bullet;

	public GameObject shell;
	float power;
	float rndm;

	GameObject target;
	float targetDistance;
	public float min;
	public float max;

	public AudioClip shootSound;
	private float _nextShootTime;
	public Image time;

	public float timeToShoot;
	float angle;

	bool fireable;
	bool visible;
	public float shootTime;

	float vol;
	public AudioSource sound;
	public AudioClip fxClip;

	Rigidbody2D rb2d;
	bool forward;
	float travelTime;
	// Use this for initialization
	void Start () {
		rb2d = GetComponent<Rigidbody2D>();
		target = GameObject.FindGameObjectWithTag("Player One");
		PlayerControl.Instance.alive = true;
		forward = true;
		travelTime = Time.time + 5;

	}

	/// <summary>
	/// Renderer visibility gates firing, so the boss only shoots while seen by a camera.
	/// </summary>
	void OnBecameVisible()
	{
		fireable = true;
	}
	void OnBecameInvisible()
	{
		fireable = false;
	}

	// Update is called once per frame
	void Update () {
		if(target != null)
		{
			var stealth = target.GetComponent<HealthScript> ().stealth;

			if(stealth)
			{
				visible = false;
			}
			else
			{	
				visible = true;
			}

			angle = 30;
			if(visible)
			{
				targetDistance = Vector2.Distance(target.transform.position, transform.position);

				if (fireable && Time.time > _nextShootTime && !TurnControl.Instance.enemyDisrupted)
				{
					rndm = Random.Range (min, max);
					// Positive when the boss is above the target.
					float yOffset = transform.position.y - target.transform.position.y;
					float targetAngle = angle * Mathf.Deg2Rad;
					float gravity = Physics2D.gravity.magnitude;

					// Ballistic launch speed v = (1/cos θ)·sqrt(g·d² / (2(d·tan θ + yOffset)));
					// e.g. d = 10, level ground, g = 9.81 gives sqrt(490.5 / 5.77) / 0.866 ≈
					// 10.65, before the random factor.
					power = (1.0f / Mathf.Cos (targetAngle)) * Mathf.Sqrt (0.5f * gravity * Mathf.Pow (targetDistance, 2.0f) / (targetDistance * Mathf.Tan (targetAngle) + yOffset)) * rndm;

					// A negative root term yields NaN; that and any result up to 25, such as 10.65
					// above, become 24.
					if(power <= 25 || float.IsNaN(power) || float.IsInfinity(power))
					{
						power = 24;
					}

					Bullet = shell;
					Invoke ("CannonOneFire", 0f);
					Invoke ("CannonTwoFire", .5f);
					Invoke ("CannonThreeFire", 1);
					_nextShootTime = Time.time + shootTime;
				}
			}

			if(Time.time < _nextShootTime){
				// Fill rises from 0 to 1 over the cooldown, e.g. shootTime 4 with 1 s left gives
				// 0.75.
				timeToShoot = 1 - ((_nextShootTime - Time.time) / (shootTime));
				time.fillAmount = timeToShoot;
			}
			// Checked after the fire test, so a disruption restarts the full cooldown and is
			// consumed here.
			if (TurnControl.Instance.enemyDisrupted == true) {
				_nextShootTime = Time.time + shootTime;
				TurnControl.Instance.enemyDisrupted = false;
			}
		}

		// Movement runs even with no target.
		if(forward)
		{
			rb2d.AddForce(transform.right * 1400);
		}
		
		else
		{
			rb2d.AddForce(-1 * transform.right * 1400);
		}
		// After this flips direction and pushes travelTime 5 s ahead, the next check fails in the
		// same frame.
		if(Time.time > travelTime && forward)
		{
			forward = false;
			travelTime = Time.time + 5;
		}
		if(Time.time > travelTime && !forward)
		{
			forward = true;
			travelTime = Time.time + 5;
		}
	}

	void CannonOneFire()
	{
		// Volume is reread at each shot, so settings changes apply mid-volley.
		vol = PlayerPrefs.GetFloat("FXVol");
		sound.PlayOneShot(fxClip, vol);
		GameObject shell = Instantiate (Bullet, cannonOne.transform.position, cannonOne.transform.rotation) as GameObject;
		Rigidbody2D rb = shell.GetComponent<Rigidbody2D>();
		// Power is applied as an impulse along the cannon's facing.
		rb.AddForce (cannonOne.transform.right * power, ForceMode2D.Impulse);
	}

	void CannonTwoFire()
	{
		vol = PlayerPrefs.GetFloat("FXVol");
		sound.PlayOneShot(fxClip, vol);
		GameObject shell = Instantiate (Bullet, cannonTwo.transform.position, cannonTwo.transform.rotation) as GameObject;
		Rigidbody2D rb = shell.GetComponent<Rigidbody2D>();
		rb.AddForce (cannonTwo.transform.right * power, ForceMode2D.Impulse);
	}

	void CannonThreeFire()
	{
		vol = PlayerPrefs.GetFloat("FXVol");
		sound.PlayOneShot(fxClip, vol);
		GameObject shell = Instantiate (Bullet, cannonThree.transform.position, cannonThree.transform.rotation) as GameObject;
		Rigidbody2D rb = shell.GetComponent<Rigidbody2D>();
		rb.AddForce (cannonThree.transform.right * power, ForceMode2D.Impulse);
	}
}
