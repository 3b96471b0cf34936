/*
 * Aims the enemy mortar each frame. While the sight line hits something on turn 2, it lowers the
 * angle, then applies it to the barrel and publishes it to TurnControl.
 */
using UnityEngine;

public class MortarBarrel : MonoBehaviour {

	public GameObject barrel;
	public GameObject sightStart;
	public GameObject sightEnd;
	public bool hitObject;

	/// <summary>
	/// Starts at 145 degrees.
	/// </summary>
	private float  angle = 145;


	// Update is called once per frame
	void Update () {

		hitObject = Physics2D.Linecast (sightStart.transform.position, sightEnd.transform.position);

		if (TurnControl.Instance.playerTurn == 2 && hitObject)
		{
			// The angle drops one degree per frame, so the rate depends on frame rate. From 145 it
			// reaches the 110 floor after 35 blocked frames.
			angle = angle - 1;
			angle = Mathf.Clamp (angle, 110, 170);
		}

		barrel.transform.rotation = Quaternion.Euler (0f, 0f, angle);


		// Written every frame, even when the angle has not changed.
		TurnControl.Instance.enemyAngle = angle;

		Debug.DrawLine (sightStart.transform.position, sightEnd.transform.position, Color.green);




	}



}
