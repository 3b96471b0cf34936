/*
 * An enemy launcher fires shells at the object tagged Player One. It fires on a timer, only while
 * on screen and while the target is not in stealth, with a launch speed computed from distance and
 * height and scaled by a random factor. Between shots it fills a UI image to show reload progress.
 */
using UnityEngine;
using UnityEngine.UI;
using DigitalRuby.Pooling;
using GooglePlayGames;

public class SmallMortorCampaignAI : MonoBehaviour {

    public GameObject Bullet_Emitter;
    GameObject Bullet;
	public GameObject shell;
    float power;
    float rndm;
    GameObject target;
    float targetDistance;
	public float min;
	public float max;
	public AudioClip shootSound;
	
	float _nextShootTime = 0;
    public Image time;
    public float timeToShoot; 
	private float angle;
	public GameObject barrel;
	bool fireable;
	public float shootTime;
	bool visible;

	void Start(){
		target = GameObject.FindGameObjectWithTag("Player One");
		PlayerControl.Instance.alive = true;
	}
	
	/// <summary>
	/// fireable is true only while this object's renderer is seen by a camera.
	/// </summary>
	void OnBecameVisible() {
		fireable = true;
	}
	
	void OnBecameInvisible() {
		fireable = false;
	}
	void Update () {
		if(target != null){
			bool stealth = target.GetComponent<HealthScript>().stealth;
            if(stealth == true){
                visible = false;
            }else{visible = true;
            }
			angle = 80;
			
			if(visible == true){	
				
				targetDistance = Vector2.Distance(target.transform.position, transform.position);
									
				if (fireable == true && Time.time > _nextShootTime)
				{
					rndm = Random.Range(min, max);
					
					float h = transform.position.y - target.transform.position.y;
					
					float radians = angle * Mathf.Deg2Rad;
					float g = Physics2D.gravity.magnitude;
            
					// Ballistic speed for an 80-degree launch from h above the target, v =
					// (1/cosθ)·sqrt(g·d²/2 / (d·tanθ + h)), using straight-line distance as d,
					// then scaled by rndm.
					power = (1 / Mathf.Cos(radians)) * Mathf.Sqrt(0.5f * g * Mathf.Pow(targetDistance, 2) / ((targetDistance * Mathf.Tan(radians)) + h)) * rndm;
            
					// Any result of 25 or less becomes 24.
					if(power <= 25) {
						power = 24;
					}
					Bullet = shell;
				
					GameObject Clone = Instantiate(Bullet, Bullet_Emitter.transform.position, Bullet_Emitter.transform.rotation);
                    Rigidbody2D Clone_rb = Clone.GetComponent<Rigidbody2D>();
									
					Clone_rb.AddForce(Bullet_Emitter.transform.right * power, ForceMode2D.Impulse);                
                    _nextShootTime = Time.time + shootTime;
				}
			}
			if (Time.time < _nextShootTime){
				// Fill goes from 0 just after a shot to 1 when firing is allowed again; for
				// example, shootTime 4 with 1 s left gives 0.75.
				timeToShoot = 1 - ((_nextShootTime - Time.time)/shootTime); 
				time.fillAmount = timeToShoot;
			}
		}	
	}
}
