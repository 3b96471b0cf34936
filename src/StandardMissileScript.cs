/*
 * Drives one fired shell whose behaviour is chosen by the public flags. Start picks a target,
 * FixedUpdate steers the shell or starts special effects each physics step, and the collision and
 * trigger handlers set off the blast. Blasts come from the SpawningPool cache under explosionKey,
 * and in multiplayer the main blast point is also sent through MultiplayerController with the
 * current turn. Counters c and d make the first-contact logic and the timed blast run at most
 * once, while x, y and startposition carry offsets into the warhead loop and the delayed Invoke
 * effects.
 */
using UnityEngine;
using DigitalRuby.Pooling;

public class StandardMissileScript : MonoBehaviour {
	
	public bool timedExplosion;
	public bool multipleWarHeads;
    public bool tracking;
	public bool fireBall;
	public bool stickyGrenade;
	public bool lightning;
	public bool meteor;
	public bool mirv;
	public bool mgMissile;
	public bool cyclon;
	public bool roller;
	public bool signal;

	public float trackingDistance;
	public float timeToExplode;
	public GameObject warHeads;
	public GameObject signalPrefab;
	public string explosionKey;
	public GameObject gunExplosion;
	public float explosionOffsetX;	
	public float explosionOffsetY;
	/// <summary>
	/// Number of warheads the trigger-time loop spawns; zero or less spawns none.
	/// </summary>
	public int warHeadCount;
	/// <summary>
	/// spread and height are the step between later warheads; the first warhead uses startOffsetX
	/// and startOffsetY.
	/// </summary>
	public float spread;
	public float height;
	public float startOffsetX;
	public float startOffsetY;
	private GameObject target;
	/// <summary>
	/// Incremented per fireball collision and per trigger blast; FixedUpdate forces the final blast
	/// once it reaches 4.
	/// </summary>
	private int hits;
    /// <summary>
    /// 1-based warhead counter that is never reset, so the loop can spawn its set only once per
    /// shell.
    /// </summary>
    private int b = 1;
	private float agl;
	/// <summary>
	/// Offset added before the next warhead: it starts as startOffsetX and startOffsetY in Start,
	/// then becomes spread and height.
	/// </summary>
	private float x;
	private float y;
	
	/// <summary>
	/// Shared by OnCollisionEnter2D and OnTriggerEnter2D: whichever sees contact first moves it
	/// from 0 to 1, and the other handler's first-contact block never runs.
	/// </summary>
	int c;
	/// <summary>
	/// Guards TimedExplosion, which FixedUpdate may call every step, so the blast happens once.
	/// </summary>
	int d;
	
	private Vector3 forward;
	/// <summary>
	/// Running x offsets for FireExplosion; both start at 0 and move 0.1 further out per call.
	/// </summary>
	float left;
	float right;
	private Vector3 startposition;
	private float _nextFireTime;
    SpriteRenderer shellSprite;
	/// <summary>
	/// Last measured distance to target; it keeps its previous value (0 at start) while target is
	/// null.
	/// </summary>
	float distance;
	bool ground;
	GameObject closest;
	/// <summary>
	/// Fireballs blast on every collision and rollers become grounded, while only the first contact
	/// can weld a sticky grenade.
	/// </summary>
	private void OnCollisionEnter2D(Collision2D other)
	{
		if(fireBall){
			// The offset is added to the shell's own position, so it builds up with each fireball
			// bounce.
			transform.position = transform.position + new Vector3(explosionOffsetX, explosionOffsetY, 0);
			GameObject Clone = SpawningPool.CreateFromCache(explosionKey); 
			Clone.transform.position = transform.position;
			
			if(TurnControl.Instance.multiplayer){
				MultiplayerController.Instance.SendExPosUpdate(transform.position.x, transform.position.y,
				TurnControl.Instance.mpTurn);

				TurnControl.Instance.exCheck = true;
			}
			
			// After the fourth fireball blast, FixedUpdate calls TimedExplosion.
			hits++;
		}
		
		if(roller){
			ground = true;
		}
		
		if(c == 0){
		    if(stickyGrenade){
				
				Rigidbody2D rb = GetComponent<Rigidbody2D>();
				// FixedJoint2D pins the shell to the rigidbody it hit; a null connectedBody pins
				// it to a fixed point in the world.
				rb.gameObject.AddComponent<FixedJoint2D>();
				rb.GetComponent<FixedJoint2D>().connectedBody = other.rigidbody;
					 
			}		
		c++;	
		}    
	}
	
    /// <summary>
    /// Impact path for shells without a timed fuse: on first contact it blasts, runs whichever
    /// extra effects the flags ask for, then hides the shell.
    /// </summary>
    private void OnTriggerEnter2D (Collider2D other)
    {	
		if(c == 0){
			// Timed shells skip all of this but still set c, so a later collision cannot make them
			// sticky.
			if(timedExplosion == false){
				
				if(signal){
					Instantiate(signalPrefab, transform.position, Quaternion.identity);
				}
				
				transform.position = transform.position + new Vector3(explosionOffsetX, explosionOffsetY, 0);
				GameObject Clone = SpawningPool.CreateFromCache(explosionKey); 
				Clone.transform.position = transform.position;
						
				if(TurnControl.Instance.multiplayer){
					MultiplayerController.Instance.SendExPosUpdate(transform.position.x, transform.position.y,
					TurnControl.Instance.mpTurn);

					TurnControl.Instance.exCheck = true;
				}
				
				hits++;
				
				if(multipleWarHeads == true){
					
					// Example with startOffset (0,0), spread 0.5, height 0 and warHeadCount 3:
					// warheads appear 0, 0.5 and 1.0 units right of the blast point, because each
					// step moves the shell itself.
					while(b <= warHeadCount){
						transform.position = transform.position + new Vector3(x, y, 0);
						// A -90 degree turn about z points each warhead's right axis straight
						// down.
						Instantiate(warHeads, transform.position, Quaternion.Euler(0, 0, -90) );
						b++;
						x = spread;
						y = height;
					}
				}
				
				if(lightning == true){
					
					// Six calls 0.1 s apart; each FireExplosion widens the pair, giving blasts at
					// ±0.1 through ±0.6 along x.
					Invoke("FireExplosion", 0.1f);
					Invoke("FireExplosion", 0.2f);
					Invoke("FireExplosion", 0.3f);
					Invoke("FireExplosion", 0.4f);
					Invoke("FireExplosion", 0.5f);
					Invoke("FireExplosion", 0.6f);
					// Set after the Invoke calls but still before the first one runs 0.1 s later.
					startposition = transform.position;
					
				}
				
				if(cyclon == true){
					
					// Five blasts at fixed offsets around the impact point, one every 0.1 s.
					Invoke("CyclonExplosion", 0.1f);
					Invoke("CyclonExplosion2", 0.2f);
					Invoke("CyclonExplosion3", 0.3f);
					Invoke("CyclonExplosion4", 0.4f);
					Invoke("CyclonExplosion5", 0.5f);
					startposition = transform.position;					
				}
				
				if(meteor == true){		
					MeteorShower();					
				}
				
				// Hiding the sprite and disabling the collider stop further contact events while
				// the object lingers.
				shellSprite = GetComponent<SpriteRenderer>();
				shellSprite.enabled = false;
				Collider2D coll = GetComponent<Collider2D>();
				coll.enabled = false;			
				// 0.7 s outlasts the last Invoke at 0.6 s, so the delayed blasts still run.
				Destroy(gameObject, 0.7f);			
			}	
			c++;
		}
    }

	/// <summary>
	/// Single-player shells target the nearest Enemy; otherwise the opponent tag follows
	/// playerNumber.
	/// </summary>
	void Start () {
		
		if(TurnControl.Instance.hotSeat == false && TurnControl.Instance.multiplayer == false){
			GameObject[] players = GameObject.FindGameObjectsWithTag("Enemy");
			// Starting at infinity lets the first enemy always win; with no enemies, closest and
			// target stay null.
			float distance = Mathf.Infinity;
			Vector3 position = transform.position;
			foreach (GameObject go in players)
			{
				Vector3 diff = go.transform.position - position;
				// Squared length avoids a square root and keeps the same ordering.
				float curDistance = diff.sqrMagnitude;
				if (curDistance < distance)
				{
					closest = go;
					distance = curDistance;
				}
			}
			target = closest;
			
		}else if(TurnControl.Instance.playerNumber == 1){
			// In hot-seat or multiplayer games, player 1's shells target Player Two and all others
			// target Player One.
			target = GameObject.FindGameObjectWithTag("Player Two");
		}else{target = GameObject.FindGameObjectWithTag("Player One");}
		
		ground = false;
		x = startOffsetX;
		y = startOffsetY;
		// Any shell still alive after 10 seconds is removed.
		Destroy(gameObject, 10);
		shellSprite = GetComponent<SpriteRenderer>();	
	}
	
	/// <summary>
	/// Runs the fuse, then one steering branch per step in priority order: tracking, MIRV split,
	/// machine-gun mode, else face along velocity; roller push and the proximity and hit checks
	/// follow.
	/// </summary>
	private void FixedUpdate()  {
		
        if(timedExplosion == true){
            if(timeToExplode > 0){
                // Time.deltaTime inside FixedUpdate is the fixed step, so timeToExplode counts
                // down in seconds.
                timeToExplode -= Time.deltaTime;
                
            }else{
                // Called every step once the fuse runs out; d keeps the blast to one.
                TimedExplosion();
            }
        }

		
		if(target != null){
			distance = Vector2.Distance(target.transform.position, transform.position);	
		}	
			
		// Zero velocity has no direction, so the rotations below are skipped for a resting shell.
		Vector2 dir = GetComponent<Rigidbody2D>().velocity;
			
			if(tracking == true)  {

				if(distance <= trackingDistance && target != null){
					if(dir != Vector2.zero){
						// Facing the target and adding a 12-unit impulse every physics step while
						// in range pulls the shell onto it.
						transform.right = target.transform.position - transform.position;
						GetComponent<Rigidbody2D>().AddForce(transform.right * 12f, ForceMode2D.Impulse);
						agl = transform.rotation.z;
					}				
				
				}else{
				
					if(dir != Vector2.zero){
						// Atan2 of the velocity gives the heading in degrees; for example,
						// velocity (1,1) gives 45.
						agl = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
						transform.rotation = Quaternion.AngleAxis(agl, Vector3.forward );				
					}
				}
			}else if(mirv && distance <= 5){
				if(dir != Vector2.zero){
					
					GameObject Clone = SpawningPool.CreateFromCache(explosionKey); 
					Clone.transform.position = transform.position;
					
					transform.position = transform.position + new Vector3(0f, 0f, 0);
					transform.Rotate(0f, 0f, 0f);
					GameObject Clone1 = Instantiate(warHeads, transform.position, transform.rotation); 
					Rigidbody2D cloneRig1 = Clone1.GetComponent<Rigidbody2D>();										
					cloneRig1.AddForce(transform.right * 50, ForceMode2D.Impulse);
					
					// Steps are cumulative: x moves 0, +0.3, -0.6, +0.9, -1.2 to sit at 0, 0.3,
					// -0.3, 0.6, -0.6, and turns of 0, 5, -10, 15, -20 give headings of 0, 5, -5,
					// 10, -10 degrees.
					transform.position = transform.position + new Vector3(0.3f, 0f, 0);
					transform.Rotate(0f, 0f, 5f);
					GameObject Clone2 = Instantiate(warHeads, transform.position, transform.rotation); 
					Rigidbody2D cloneRig2 = Clone2.GetComponent<Rigidbody2D>();										
					cloneRig2.AddForce(transform.right * 50, ForceMode2D.Impulse);
					
					transform.position = transform.position + new Vector3(-0.6f, -0f, 0);
					transform.Rotate(0f, 0f, -10f);
					GameObject Clone3 = Instantiate(warHeads, transform.position, transform.rotation); 
					Rigidbody2D cloneRig3 = Clone3.GetComponent<Rigidbody2D>();										
					cloneRig3.AddForce(transform.right * 50, ForceMode2D.Impulse);
					
					transform.position = transform.position + new Vector3(0.9f, 0f, 0);
					transform.Rotate(0f, 0f, 15f);
					GameObject Clone4 = Instantiate(warHeads, transform.position, transform.rotation); 
					Rigidbody2D cloneRig4 = Clone4.GetComponent<Rigidbody2D>();										
					cloneRig4.AddForce(transform.right * 50, ForceMode2D.Impulse);
					
					transform.position = transform.position + new Vector3(-1.2f, -0f, 0);
					transform.Rotate(0f, 0f, -20f);
					GameObject Clone5 = Instantiate(warHeads, transform.position, transform.rotation); 
					Rigidbody2D cloneRig5 = Clone5.GetComponent<Rigidbody2D>();										
					cloneRig5.AddForce(transform.right * 50, ForceMode2D.Impulse);
					
					// The blast point sent is where the shell split, before the warheads moved it.
					if(TurnControl.Instance.multiplayer){
						MultiplayerController.Instance.SendExPosUpdate(Clone.transform.position.x, Clone.transform.position.y,
						TurnControl.Instance.mpTurn);

						TurnControl.Instance.exCheck = true;
					}
					Destroy(gameObject);
				}				
			}else if(distance <= 5 && distance >= 1 && mgMissile == true && target != null){
				
				transform.right = target.transform.position - transform.position;
				if(Time.time > _nextFireTime){
					
					Instantiate(gunExplosion, target.transform.position, transform.rotation);				
					_nextFireTime = Time.time + 0.04f;
				}
				
			}else{
				
				if(dir != Vector2.zero){
					agl = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
					transform.rotation = Quaternion.AngleAxis(agl, Vector3.forward );
				}
			}
			
			// Once any collision has set ground, a rolling shell is pushed along its facing every
			// step.
			if(roller == true && ground == true){
				GetComponent<Rigidbody2D>().AddForce(transform.right * 100, ForceMode2D.Force);
			}
			
			// Rollers blow up within half a unit of the target.
			if(roller == true && distance <= 0.5f){
				TimedExplosion();
			}
			
			if(hits >= 4){
				TimedExplosion();
			}
		}

	
	/// <summary>
	/// Same blast, sync and hide sequence as the trigger path but without the extra effects; d
	/// makes repeat calls do nothing.
	/// </summary>
	private void TimedExplosion(){
		
		if(d == 0){
			GameObject Clone = SpawningPool.CreateFromCache(explosionKey); 
			Clone.transform.position = transform.position;
			
			if(TurnControl.Instance.multiplayer){
				MultiplayerController.Instance.SendExPosUpdate(transform.position.x, transform.position.y,
				TurnControl.Instance.mpTurn);

				TurnControl.Instance.exCheck = true;
			}

			
			shellSprite = GetComponent<SpriteRenderer>();
			shellSprite.enabled = false;
			Collider2D coll = GetComponent<Collider2D>();
			coll.enabled = false;			
			Destroy(gameObject, 0.7f);
		
			d++;		
		}		
	}
	/// <summary>
	/// Each call moves the two blast points 0.1 further out on either side of startposition; the
	/// sixth call reaches ±0.6.
	/// </summary>
	private void FireExplosion()  {
     
        left = left - 0.1f;
		right = right + 0.1f;
		Vector3 m_ExplosionDirection = startposition + new Vector3(right, 0f, 0);
		
		GameObject Clone = SpawningPool.CreateFromCache(explosionKey); 
		Clone.transform.position = m_ExplosionDirection;
		
		
		
		Vector3 m_ExplosionDirection2 = startposition + new Vector3(left, 0f, 0);
		
		GameObject Clone2 = SpawningPool.CreateFromCache(explosionKey); 
		Clone2.transform.position = m_ExplosionDirection2;
		
		}
		
	private void MeteorShower(){
		// Warheads spawn with identity rotation, starting 5 units above and 1 left of the shell's
		// position on entry.
		transform.rotation = Quaternion.identity;
		transform.position = transform.position + new Vector3(-1f, 5, 0);

				// Ten warheads climb by cumulative steps from (-1, 5) to (0.5, 13.5) relative to
				// the entry position, with x staying within -1.6 to 1.
				Instantiate(warHeads, transform.position, transform.rotation); 
				transform.position = transform.position + new Vector3(2f, 0.9f, 0);
				Instantiate(warHeads, transform.position, transform.rotation); 
				transform.position = transform.position + new Vector3(-1.1f, 1.1f, 0);
				Instantiate(warHeads, transform.position, transform.rotation); 
				transform.position = transform.position + new Vector3(1f, 0.8f, 0);
				Instantiate(warHeads, transform.position, transform.rotation); 
				transform.position = transform.position + new Vector3(-1.5f, 1.1f, 0);
				Instantiate(warHeads, transform.position, transform.rotation); 
				transform.position = transform.position + new Vector3(1.2f, 1.0f, 0);
				Instantiate(warHeads, transform.position, transform.rotation); 
				transform.position = transform.position + new Vector3(-1.6f, 0.8f, 0);
				Instantiate(warHeads, transform.position, transform.rotation);
				transform.position = transform.position + new Vector3(-0.6f, 1.1f, 0);
				Instantiate(warHeads, transform.position, transform.rotation); 
				transform.position = transform.position + new Vector3(0.9f, 0.8f, 0);
				Instantiate(warHeads, transform.position, transform.rotation); 
				transform.position = transform.position + new Vector3(1.2f, 0.9f, 0);
				Instantiate(warHeads, transform.position, transform.rotation); 
	}
	
	
	/// <summary>
	/// Cyclon blasts in call order sit at (-0.2,0.2), (0.4,-0.4), (-0.6,0), (0.4,0.4) and (-0.2,0)
	/// from startposition.
	/// </summary>
	private void CyclonExplosion() {
		
		Vector3 m_ExplosionDirection = startposition + new Vector3(-0.2f, 0.2f, 0);
		GameObject Clone = SpawningPool.CreateFromCache(explosionKey); 
		Clone.transform.position = m_ExplosionDirection;
	}
	
	private void CyclonExplosion2() {
		
		Vector3 m_ExplosionDirection = startposition + new Vector3(0.4f, -0.4f, 0);
		GameObject Clone = SpawningPool.CreateFromCache(explosionKey); 
		Clone.transform.position = m_ExplosionDirection;
	}
	
	private void CyclonExplosion3() {
		
		Vector3 m_ExplosionDirection = startposition + new Vector3(-0.6f, 0, 0);
		GameObject Clone = SpawningPool.CreateFromCache(explosionKey); 
		Clone.transform.position = m_ExplosionDirection;
	}
	
	private void CyclonExplosion4() {
		
		Vector3 m_ExplosionDirection = startposition + new Vector3(0.4f, 0.4f, 0);
		GameObject Clone = SpawningPool.CreateFromCache(explosionKey); 
		Clone.transform.position = m_ExplosionDirection;
	}
	
	private void CyclonExplosion5() {
		
		Vector3 m_ExplosionDirection = startposition + new Vector3(-0.2f, 0, 0);
		GameObject Clone = SpawningPool.CreateFromCache(explosionKey); 
		Clone.transform.position = m_ExplosionDirection;
	}
}
