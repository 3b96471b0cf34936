/*
 * Keeps the camera at a fixed offset from the object tagged "Player One", with the offset captured
 * at Start. The camera moves only while the player's x lies between the cameraStart and cameraEnd
 * markers, and outside that range it stays where it last was.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    private GameObject player;
    private Vector3 offset;
    public GameObject cameraStart;
    public GameObject cameraEnd;
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player One");
        offset = transform.position - player.transform.position;
    }

    void LateUpdate()
    {
        if (player != null)
        {
            if (player.transform.position.x >= cameraStart.transform.position.x)
            {
                if (player.transform.position.x <= cameraEnd.transform.position.x)
                {
                    transform.position = player.transform.position + offset;
                }
            }
        }
    }
}
