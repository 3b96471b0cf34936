/*
 * Lowers the barrel one degree per frame, down to 110°, once the sight line has stayed blocked for
 * about ten physics steps; nothing here raises it again. EnemyCampaignAI reads the public angle to
 * aim.
 */
using UnityEngine;

public class EnemyBarrelC : MonoBehaviour
{
    public GameObject barrel;
    public GameObject sightStart;
    public GameObject sightEnd;
    public bool hitObject;

    float time;
    public float angle = 150f;

    // Update is called once per frame
    void Update()
    {
        hitObject = Physics2D.Linecast(sightStart.transform.position, sightEnd.transform.position);

        if (hitObject == true && time >= 1f)
        {
            angle -= 1f;
            angle = Mathf.Clamp(angle, 110f, 170f);
        }
        //------------------------------

        barrel.transform.rotation = Quaternion.Euler(0, 0, angle);

        Debug.DrawLine(sightStart.transform.position, sightEnd.transform.position, Color.green);
    }

    void FixedUpdate()
    {
        if(hitObject == true)
        {
            // Any clear physics step resets the counter, so short blocks don't tilt the barrel.
            time += 0.1f;
        }
        if(hitObject == false)
        {
            time = 0;
        }
    }
}
