/*
 * A stronger turret variant that fires five-shell bursts at Player One on a fixed five-second
 * cooldown. It uses the same on-camera and stealth conditions as the campaign gun pod, but it
 * neither checks nor clears the enemy disruption flag. Each burst queues five FireShots calls 0.1
 * seconds apart at an impulse of 250.
 */
using UnityEngine;
using UnityEngine.UI;

public class GunPodRedCampaignAI : MonoBehaviour {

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
	private bool visible;
	// Use this for initialization
	void Start () {
		target = GameObject.FindGameObjectWithTag ("Player One");
		PlayerControl.Instance.alive = true;

		fireable = false;

	}

	void OnBecameVisible() {
		fireable = true;
	}

	void OnBecameInvisible() {
		fireable = false;
	}


	// Update is called once per frame
	void Update () {

		if (target != null) 
		{
			bool stealth = target.GetComponent<HealthScript>().stealth;
			if (stealth) {
				visible = false;
			} else {
				visible = true;
			}
			if (visible && fireable && Time.time > _nextShootTime)
			{
				power = 250f;
				Bullet = shell;
				Invoke("FireShots", 0.1f);
				Invoke("FireShots", 0.2f);
				Invoke("FireShots", 0.3f);
				Invoke("FireShots", 0.4f);
				Invoke("FireShots", 0.5f);
				

				// This 5-second cooldown must match the 5f divisor below so the fill bar reaches 1
				// just as firing becomes possible again.
				_nextShootTime = Time.time + 5f;

			}

			if (Time.time < _nextShootTime) {
				// For example, two seconds after a burst the fill is 1 - 3/5 = 0.4.
				timeToShoot = 1f - ((_nextShootTime - Time.time)/5f);
				time.fillAmount = timeToShoot;
			}
		}


	}

	void FireShots(){
		GameObject Shot = Instantiate(Bullet, Bullet_Emitter.transform.position, Bullet_Emitter.transform.rotation) as GameObject;
		Rigidbody2D ShotBody = Shot.GetComponent<Rigidbody2D>();
		ShotBody.AddForce(Bullet_Emitter.transform.right * power,ForceMode2D.Impulse);
	}

}
