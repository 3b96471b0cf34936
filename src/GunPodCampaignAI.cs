/*
 * Drives a campaign turret that fires three-shell bursts at the object tagged Player One. It fires
 * only when the turret is on camera, the target is not stealthed, the cooldown has passed and the
 * enemy is not disrupted. Each burst schedules delayed FireShots calls and restarts the shootTime
 * cooldown, and the time image fills from 0 to 1 while the cooldown runs. A disruption flag shared
 * through TurnControl restarts the cooldown and is then cleared.
 */
using UnityEngine;
using UnityEngine.UI;

public class GunPodCampaignAI : MonoBehaviour {

	public GameObject Bullet_Emitter;
	GameObject Bullet;
	public GameObject shell;
	float power;
	GameObject target;
	public AudioClip shootSound;

	float _nextShootTime = 0.0f;
	public Image time;
	float timeToShoot;
	float range;
	bool fireable;
	public float shootTime;
	private bool visible;


	void Start () {
		target = GameObject.FindGameObjectWithTag ("Player One");
		PlayerControl.Instance.alive = true;

		fireable = false;
	}

	/// <summary>
	/// Unity calls this when any camera starts rendering this object's renderer; in the editor that
	/// includes the Scene view camera.
	/// </summary>
	void OnBecameVisible() {
		fireable = true;
	}

	void OnBecameInvisible() {
		fireable = false;
	}


	void Update () {

		if (target != null) 
		{
			bool stealth = target.GetComponent<HealthScript>().stealth;
			if (stealth) {
				visible = false;
			} else {
				visible = true;
			}
			// Because _nextShootTime starts at 0, the first burst comes on the first frame in
			// which all the other conditions hold.
			if (visible && fireable && Time.time > _nextShootTime && !TurnControl.Instance.enemyDisrupted)
			{
				// FireShots reads power and Bullet when each delayed call runs, so both are set
				// before the Invokes. The shots leave 0.1, 0.3 and 0.5 seconds later.
				power = 200f;
				Bullet = shell;
				Invoke("FireShots", 0.1f);
				Invoke("FireShots", 0.3f);
				Invoke("FireShots", 0.5f);
				_nextShootTime = Time.time + shootTime;

			}
			if (Time.time < _nextShootTime) {
				// The fill shows the fraction of the cooldown that has passed: with shootTime 4
				// and 3 seconds left, 1 - 3/4 = 0.25.
				timeToShoot = 1f - ((_nextShootTime - Time.time)/shootTime);
				time.fillAmount = timeToShoot;
			}
			// The shared flag is cleared here, so only the first pod to reach this check in a
			// frame sees a given disruption.
			if (TurnControl.Instance.enemyDisrupted) {
				_nextShootTime = Time.time + shootTime;
				TurnControl.Instance.enemyDisrupted = false;
			}
		}
	}

	void FireShots(){
		GameObject Shot = Instantiate(Bullet, Bullet_Emitter.transform.position, Bullet_Emitter.transform.rotation) as GameObject;
		Rigidbody2D ShotBody = Shot.GetComponent<Rigidbody2D>();
		// The impulse runs along the emitter's local right axis, so the emitter's rotation sets
		// the firing direction.
		ShotBody.AddForce(Bullet_Emitter.transform.right * power,ForceMode2D.Impulse);
	}

}
