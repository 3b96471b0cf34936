/*
 * Applies area damage once, when the explosion object starts. It finds every collider on the
 * "Player" physics layer within the far radius and measures from the nearest point of each
 * collider's bounds to the explosion centre. That distance picks close, medium or far damage. How
 * the hit is applied depends on the tag: player tanks honour their shield and can be disrupted,
 * enemy tanks lose health and may raise a shared disruption flag, and shield walls only lose
 * health.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExplosionDamage : MonoBehaviour
{
	/// <summary>
	/// When set, a hit also disrupts the target as well as damaging it, whichever of the three
	/// bands it falls in.
	/// </summary>
	public bool disrupt;
	public int closeDamage;
	public int mediumDamage;
	public int farDamage;
	/// <summary>
	/// Radius of the close band; areaofEffectMedium and areaofEffectFar are expected to grow
	/// outward from it, since the bands are tested in that order.
	/// </summary>
	public float areaofEffect;
	public float areaofEffectMedium;
	public float areaofEffectFar;
	/// <summary>
	/// Holds the "TurnControl" object only in campaign mode; the campaign disruption branches below
	/// are the only code that reads it.
	/// </summary>
	private GameObject playerControl;
	private GameObject explosion;

	/// <summary>
	/// Runs once on spawn, so the explosion damages only what is inside its radius at that moment.
	/// Nothing moving in later is hit.
	/// </summary>
	void Start(){
		if (TurnControl.Instance.campaign == true) {
			playerControl = GameObject.Find ("TurnControl");
		}
		// The far radius is used for the query, so anything returned gets at least farDamage. The
		// mask is built from the layer index, for example layer 8 gives 1 << 8 = 256.
		Collider2D[] targets = Physics2D.OverlapCircleAll (transform.position, areaofEffectFar, 1 << LayerMask.NameToLayer ("Player"));

		for (int i=0; i < targets.Length; i++) { 
			Rigidbody2D rb2D = targets [i].GetComponent <Rigidbody2D>();
			Collider2D c = targets[i].GetComponent<Collider2D>();
			// Measuring to the edge of the bounds rather than to the target's centre means large
			// targets are hit by their nearest side. Example: close 1, medium 2, far 3, and the
			// bounds edge is 1.5 away, so mediumDamage applies.
			Vector3 closestPoint = c.bounds.ClosestPoint(transform.position);
			// Colliders whose object has no Rigidbody2D are skipped. The tags below are read from
			// the rigidbody's object.
			if (rb2D != null) {
				if (rb2D.tag == "Player One") {
					float distance = Vector2.Distance (closestPoint, this.transform.position);
					HealthScript hp = rb2D.GetComponent<HealthScript> ();
					MoveTank mt = rb2D.GetComponent<MoveTank> ();
					// A shielded player tank takes neither damage nor disruption. No clamping
					// happens here, so health can go below zero.
					if (hp.shield == false) {					
						if (distance <= areaofEffect) {
							hp.hp -= closeDamage;
							if (disrupt == true) {
								// Scrambles the sliders only on the machine whose local player was
								// hit. Power is set between 25 and 200 and the barrel angle
								// between 0 and 90, so the next shot starts from random settings.
								if (TurnControl.Instance.multiplayer == true && TurnControl.Instance.playerNumber == 1) {
									Slider powerSlider = GameObject.Find ("PowerSlider").GetComponent<Slider> ();
									powerSlider.value = Random.Range (25f, 200f);
									Slider angleSlider = GameObject.Find ("Barrel Angle").GetComponent<Slider> ();
									angleSlider.value = Random.Range (0f, 90f);
								}
								// In hot seat both players share one screen, so the sliders are
								// scrambled for every disrupted hit without a player-number check.
								if (TurnControl.Instance.hotSeat == true) {
									Slider powerSlider = GameObject.Find ("PowerSlider").GetComponent<Slider> ();
									powerSlider.value = Random.Range (25f, 200f);
									Slider angleSlider = GameObject.Find ("Barrel Angle").GetComponent<Slider> ();
									angleSlider.value = Random.Range (0f, 90f);
								}
								// In campaign, the turn controller is also flagged, along with the
								// tank's own movement flag set next.
								if (TurnControl.Instance.campaign == true) {
									playerControl.GetComponent<PlayerTurnControlScriptC> ().disrupted = true;
								}
								mt.disrupted = true;
							}
						} else if (distance <= areaofEffectMedium) {
							hp.hp -= mediumDamage;
							if (disrupt == true) {
								if (TurnControl.Instance.multiplayer == true && TurnControl.Instance.playerNumber == 1) {
									Slider powerSlider = GameObject.Find ("PowerSlider").GetComponent<Slider> ();
									powerSlider.value = UnityEngine.Random.Range (25f, 200f);
									Slider angleSlider = GameObject.Find ("Barrel Angle").GetComponent<Slider> ();
									angleSlider.value = UnityEngine.Random.Range (0f, 90f);
								}
								if (TurnControl.Instance.hotSeat == true) {
									Slider powerSlider = GameObject.Find ("PowerSlider").GetComponent<Slider> ();
									powerSlider.value = Random.Range (25f, 200f);
									Slider angleSlider = GameObject.Find ("Barrel Angle").GetComponent<Slider> ();
									angleSlider.value = Random.Range (0f, 90f);
								}
								if (TurnControl.Instance.campaign == true) {
									playerControl.GetComponent<PlayerTurnControlScriptC> ().disrupted = true;
								}
								mt.disrupted = true;
							}							
						} else {
							hp.hp -= farDamage; 
							if (disrupt == true) {
								if (TurnControl.Instance.multiplayer == true && TurnControl.Instance.playerNumber == 1) {
									Slider powerSlider = GameObject.Find ("PowerSlider").GetComponent<Slider> ();
									powerSlider.value = Random.Range (25f, 200f);
									Slider angleSlider = GameObject.Find ("Barrel Angle").GetComponent<Slider> ();
									angleSlider.value = Random.Range (0f, 90f);
								}
								if (TurnControl.Instance.hotSeat == true) {
									Slider powerSlider = GameObject.Find ("PowerSlider").GetComponent<Slider> ();
									powerSlider.value = Random.Range (25f, 200f);
									Slider angleSlider = GameObject.Find ("Barrel Angle").GetComponent<Slider> ();
									angleSlider.value = Random.Range (0f, 90f);
								}
								if (TurnControl.Instance.campaign == true) {
									playerControl.GetComponent<PlayerTurnControlScriptC> ().disrupted = true;
								}
								mt.disrupted = true;
							} 
						}
					}
				}
				// Mirrors the Player One handling but uses the P2 components and sliders. The
				// campaign branch is not present.
				if (rb2D.tag == "Player Two") {
					float distance = Vector2.Distance (closestPoint, this.transform.position);
					HealthScriptP2 hp = rb2D.GetComponent<HealthScriptP2> ();
					MoveTankP2 mt = rb2D.GetComponent<MoveTankP2> ();
					if (hp.shield == false) {
						if (distance <= areaofEffect) {
							hp.hp -= closeDamage;
							if (disrupt == true) {
								if (TurnControl.Instance.multiplayer == true && TurnControl.Instance.playerNumber == 2) {
									Slider powerSlider = GameObject.Find ("PowerSliderP2").GetComponent<Slider> ();
									powerSlider.value = Random.Range (25f, 200f);
									Slider angleSlider = GameObject.Find ("Barrel AngleP2").GetComponent<Slider> ();
									angleSlider.value = Random.Range (0f, 90f);
								}
								if (TurnControl.Instance.hotSeat == true) {
									Slider powerSlider = GameObject.Find ("PowerSliderP2").GetComponent<Slider> ();
									powerSlider.value = Random.Range (25f, 200f);
									Slider angleSlider = GameObject.Find ("Barrel AngleP2").GetComponent<Slider> ();
									angleSlider.value = Random.Range (0f, 90f);
								}
								mt.disrupted = true;
							}
						} else if (distance <= areaofEffectMedium) {
							hp.hp -= mediumDamage;
							if (disrupt == true) {
								if (TurnControl.Instance.multiplayer == true && TurnControl.Instance.playerNumber == 2) {
									Slider powerSlider = GameObject.Find ("PowerSliderP2").GetComponent<Slider> ();
									powerSlider.value = Random.Range (25f, 200f);
									Slider angleSlider = GameObject.Find ("Barrel AngleP2").GetComponent<Slider> ();
									angleSlider.value = Random.Range (0f, 90f);
								}
								if (TurnControl.Instance.hotSeat == true) {
									Slider powerSlider = GameObject.Find ("PowerSliderP2").GetComponent<Slider> ();
									powerSlider.value = Random.Range (25f, 200f);
									Slider angleSlider = GameObject.Find ("Barrel AngleP2").GetComponent<Slider> ();
									angleSlider.value = Random.Range (0f, 90f);
								}
								mt.disrupted = true;
							}
						} else {
							hp.hp -= farDamage;
							if (disrupt == true) {
								if (TurnControl.Instance.multiplayer == true && TurnControl.Instance.playerNumber == 2) {
									Slider powerSlider = GameObject.Find ("PowerSliderP2").GetComponent<Slider> ();
									powerSlider.value = Random.Range (25f, 200f);
									Slider angleSlider = GameObject.Find ("Barrel AngleP2").GetComponent<Slider> ();
									angleSlider.value = Random.Range (0f, 90f);
								}
								if (TurnControl.Instance.hotSeat == true) {
									Slider powerSlider = GameObject.Find ("PowerSliderP2").GetComponent<Slider> ();
									powerSlider.value = Random.Range (25f, 200f);
									Slider angleSlider = GameObject.Find ("Barrel AngleP2").GetComponent<Slider> ();
									angleSlider.value = Random.Range (0f, 90f);
								}
								mt.disrupted = true;
							}
						}
					}
				}
				// Enemies have no shield check. Disruption is recorded only in campaign, through
				// the single shared TurnControl flag rather than on the enemy itself, so it is not
				// tied to which enemy was hit.
				if (rb2D.tag == "Enemy") {
					float distance = Vector2.Distance (closestPoint, this.transform.position);
					HealthEnemyScript hp = rb2D.GetComponent<HealthEnemyScript> ();
					if (distance <= areaofEffect) {
						hp.hp -= closeDamage;
						if (TurnControl.Instance.campaign == true && disrupt == true) {
							TurnControl.Instance.enemyDisrupted = true;
						}
					} else if (distance <= areaofEffectMedium) { 
						hp.hp -= mediumDamage; 
						if (TurnControl.Instance.campaign == true && disrupt == true) {
							TurnControl.Instance.enemyDisrupted = true;
						}
					} else {
						hp.hp -= farDamage;
						if (TurnControl.Instance.campaign == true && disrupt == true) {
							TurnControl.Instance.enemyDisrupted = true;
						}
					}
				}
				// Same as the "Enemy" case, but it reads the campaign enemy health component.
				if (rb2D.tag == "CEnemy") {
					float distance = Vector2.Distance (closestPoint, this.transform.position);
					HealthEnemyScriptC hp = rb2D.GetComponent<HealthEnemyScriptC> ();
					if (distance <= areaofEffect) {
						hp.hp -= closeDamage;
						if (TurnControl.Instance.campaign == true && disrupt == true) {
							TurnControl.Instance.enemyDisrupted = true;
						}						
					} else if (distance <= areaofEffectMedium) { 
						hp.hp -= mediumDamage; 
						if (TurnControl.Instance.campaign == true && disrupt == true) {
							TurnControl.Instance.enemyDisrupted = true;
						}
					} else {
						hp.hp -= farDamage;
						if (TurnControl.Instance.campaign == true && disrupt == true) {
							TurnControl.Instance.enemyDisrupted = true;
						}
					}
				}
				// Shield walls only lose health by band; disrupt has no effect on them.
				if (rb2D.tag == "Shield") {
					float distance = Vector2.Distance (closestPoint, this.transform.position);
					ShieldWallScript sc = rb2D.GetComponent<ShieldWallScript> ();
					if (distance <= areaofEffect) {
						sc.hp -= closeDamage;						
					} else if (distance <= areaofEffectMedium) { 
						sc.hp -= mediumDamage; 
					} else {
						sc.hp -= farDamage;
					}
				}
			}			
		}
	}
}
