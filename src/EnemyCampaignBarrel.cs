/*
 * During the enemy turn (playerTurn 2), each frame tilts the barrel down one degree while its
 * sight line is blocked, within 110–170°. It writes the angle to TurnControl.enemyAngle every
 * frame, even outside that turn.
 */
using UnityEngine;

public class EnemyCampaignBarrel : MonoBehaviour
{
    public GameObject barrel;
    public GameObject sightStart;
    public GameObject sightEnd;
    public bool hitObject;

    float angle = 168.47f;

    // Update is called once per frame
    void Update()
    {
        hitObject = Physics2D.Linecast(sightStart.transform.position, sightEnd.transform.position);

        if (TurnControl.Instance.playerTurn == 2 && hitObject == true)
        {
            angle -= 1f;
            angle = Mathf.Clamp(angle, 110f, 170f);
        }
        //------------------------------

        barrel.transform.rotation = Quaternion.Euler(0, 0, angle);

        TurnControl.Instance.enemyAngle = angle;

        Debug.DrawLine(sightStart.transform.position, sightEnd.transform.position, Color.green);
    }
}
