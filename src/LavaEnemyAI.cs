/*
 * Enemy that tracks Player One, keeps a distance from it using forces along its own right axis,
 * and fills a timer image. Movement happens only while the target is not stealthed and this enemy
 * is on camera. A disruption flag from TurnControl restarts the timer.
 */
using UnityEngine;
using UnityEngine.UI;

public class LavaEnemyAI : MonoBehaviour {
	
	public GameObject Bullet_Emitter;
	public ParticleSystem fire;
	private GameObject target;
	private float targetDistance;
	public AudioClip flameSound;
	private float _nextShootTime;
	public Image time;
	public float timeToShoot;
	float angle;
	public GameObject barrel;
	public float shootTime;
	private bool fireable;
	private bool visible;
	private Rigidbody2D rb2d;

	void Start () {
		rb2d = GetComponent<Rigidbody2D> ();
		target = GameObject.FindGameObjectWithTag ("Player One");
		// Marks the player alive in PlayerControl when this enemy starts.
		PlayerControl.Instance.alive = true;
	}

	void OnBecameVisible() {

		// Unity calls this when any camera starts rendering this object; it and OnBecameInvisible
		// gate movement.
		fireable = true;
	}

	void OnBecameInvisible() {

		fireable = false;
	}

	void Update() {
		if (target != null) {
			bool stealth = target.GetComponent<HealthScript> ().stealth;
			if (stealth) {
				visible = false;
			} else {
				visible = true;
			}
			if (visible && fireable) {
				targetDistance = Vector2.Distance (target.transform.position, transform.position);
				// Beyond 4 units it pushes along negative right, and under 2.5 it pushes along
				// positive right. Between 2.5 and 4 no force is added.
				if (targetDistance > 4f) {
					rb2d.AddForce (transform.right * -3500f);
				}
				if (targetDistance < 4f && targetDistance < 2.5) {
					rb2d.AddForce (transform.right * 3500f);
				}

			}
			if (Time.time < _nextShootTime) {
				// Fraction of the countdown elapsed. Example: shootTime 3 with 1 second left gives
				// 1 − 1/3 ≈ 0.67.
				timeToShoot = 1f - (_nextShootTime - Time.time) / shootTime;
				time.fillAmount = timeToShoot;
			}
			if (TurnControl.Instance.enemyDisrupted) {
				// Restarts the countdown and clears the shared flag, so one disruption resets it
				// only once.
				_nextShootTime = Time.time + shootTime;
				TurnControl.Instance.enemyDisrupted = false;
			}
		}
	}
}
