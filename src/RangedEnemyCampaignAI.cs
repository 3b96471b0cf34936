/*
 * A campaign enemy that fires a shell at the "Player One" tank whenever it is within range, at
 * most once every 7 s, and fills a UI image to show reload progress.
 */
using UnityEngine;
using UnityEngine.UI;

public class RangedEnemyCampaignAI : MonoBehaviour {

	//Ranged Enemy

	public GameObject Bullet_Emitter;
	private GameObject Bullet;
	public GameObject shell;
	public float power;
	public float a;
	public float rndm;

	public float angle;
	public GameObject target;
	public float targetDistance ;

	private float min ;
	private float max ;

	public AudioClip shootSound;

	private float _nextShootTime;

	public Image time;
	public float timeToShoot;
	public float range;

	// Use this for initialization
	void Start () {

		target = GameObject.FindGameObjectWithTag("Player One");
		PlayerControl.Instance.alive = true;
	}
	
	// Update is called once per frame
	void Update () {

		// Assumes the tagged target was found in Start.
		targetDistance = Vector2.Distance(target.transform.position, transform.position);

		if (targetDistance <= range && Time.time > _nextShootTime) {
		
			min = 9.4f;
			max = 9.8f;
			rndm = Random.Range (min, max);

			float height = transform.position.y - target.transform.position.y;
			float radian = angle * Mathf.Deg2Rad;
			float gravity = Physics2D.gravity.magnitude;
		
			// Ballistic launch speed to cover horizontal distance d at angle θ with height
			// difference h, scaled by a random factor. For example, with θ = 45°, g = 9.81, d = 10
			// and h = 0, the root term is √49.05 ≈ 7.0, which becomes ≈ 9.9 after dividing by cos
			// 45°, and ≈ 95 at rndm = 9.6. If the denominator is zero or negative, the result is
			// infinite or NaN, which the check below catches.
			power = 1/Mathf.Cos (radian) * Mathf.Sqrt (0.5f * gravity * Mathf.Pow (targetDistance, 2) / (targetDistance * Mathf.Tan (radian) + height)) * rndm;

			// Results of 25 or less, and NaN or infinite ones, become 24.
			if (power <= 25f || float.IsNaN(power) || float.IsInfinity(power)) {
				power = 24f;
			}

		
			Bullet = shell;
			GameObject missileClone = Instantiate (Bullet, Bullet_Emitter.transform.position, Bullet_Emitter.transform.rotation);
			Rigidbody2D shellRB = missileClone.GetComponent<Rigidbody2D> ();
			shellRB.AddForce (Bullet_Emitter.transform.right * power, ForceMode2D.Impulse);
			_nextShootTime = Time.time + 7f;

		}

		if (Time.time < _nextShootTime) {
			// Reload progress from 0 to 1; for example, with 3.5 s left, 1 − 3.5 / 7 = 0.5.
			timeToShoot = 1f -(_nextShootTime - Time.time) / 7f;
			time.fillAmount = timeToShoot;
		}

	}
	
}
