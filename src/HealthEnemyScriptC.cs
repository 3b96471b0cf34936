/*
 * Minimal campaign enemy health: each frame the overhead bar shows hp over maxHealth, and at 0 or
 * less the enemy spawns an explosion and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthEnemyScriptC : MonoBehaviour {

	public float hp = 200.0f;
	public float maxHealth = 200.0f;
	private float tmpHealth;

	public GameObject explosion;

	public Image overHeadBar;
	// Update is called once per frame
	void Update () {
		changeHealth();
		overHeadBar.fillAmount = tmpHealth; 	
		if(hp <= 0){
			Instantiate(explosion, transform.position, transform.rotation);
			// Destroy is deferred to the end of the frame, so the lines after it still run.
			Destroy (gameObject);
			tmpHealth = 0;
			changeHealth();
		}
	}

	void changeHealth(){
		tmpHealth = hp/maxHealth;
	}
}
