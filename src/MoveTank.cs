/*
 * Pushes the tank sideways from the "Horizontal" input axis while it touches any trigger, and ties
 * the movement sound volume and track animation to whether input is held. Setting disrupted from
 * outside cuts the speed to 1500 for 300 physics steps, after which it returns to 2700 and the
 * flag clears.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class MoveTank : MonoBehaviour {
	public AudioSource tankMove;
	float vol;
	public GameObject tracks;
	Animator animator;
	public bool disrupted;
	int a;
	bool grounded;

	Rigidbody2D rb2d;
	// Use this for initialization

	float speed = 2700.0f;
	void Start () {
		rb2d = GetComponent<Rigidbody2D>();
		tankMove.Play ();
		animator = tracks.GetComponent<Animator> ();
		animator.SetBool ("Moving", false);
		grounded = true;

	}

	void OnTriggerEnter2D(Collider2D other)
	{
		grounded = true;
	}
	void OnTriggerStay2D(Collider2D other)
	{
		grounded = true;
	}
	void OnTriggerExit2D(Collider2D other)
	{
		grounded = false;
	}
	void FixedUpdate () {
		if(grounded)
		{
			vol = PlayerPrefs.GetFloat("FXVol");		
			float v = CrossPlatformInputManager.GetAxis ("Horizontal");
			// Uses the speed left by the previous step, so the first input step after an idle step
			// applies no force.
			rb2d.AddForce(v * this.transform.right * speed);	

			if(v != 0)
			{
				tankMove.volume = vol;
				animator.SetBool("Moving", true);
				if(disrupted)
				{
					speed = 1500;
				}
				if(!disrupted)
				{
					speed = 2700;
				}
			}
			else{
				tankMove.volume = 0;
				animator.SetBool("Moving", false);
				speed = 0;
			}
			// Runs after the input branch, so while disrupted it overrides even the idle zero; a
			// counts physics steps.
			if(disrupted == true && a < 300)
			{
				speed = 1500;
				a++;
			}
			// At 300 steps, about 6 s at Unity's default 0.02 s step, the slowdown ends.
			if(a >= 300)
			{
				speed = 2700;
				disrupted = false;
				a = 0;
			}
		}
	}
}
