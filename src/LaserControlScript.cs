/*
 * On any 2D trigger contact, spawns mineExplosion at this object's pose, then destroys the laser
 * object and itself.
 */
using UnityEngine;

public class LaserControlScript : MonoBehaviour {

	public GameObject mineExplosion;

	public GameObject laser;

	void OnTriggerEnter2D(Collider2D otherCollider)
	{
		Instantiate(mineExplosion,transform.position,transform.rotation);
		Object.DestroyObject(laser);
		Destroy(gameObject);
	}
}
