/*
 * Plays a staged destruction on start: three explosions offset to the left, right and above this
 * object at 0.3, 0.5 and 0.8 s, then TurnControl's gameOver flag is set at 2 s.
 */
using UnityEngine;

public class EndCampaign : MonoBehaviour
{
    public GameObject tankExplosion;

    /// <summary>
    /// Shared by the three explosion methods; each overwrites it before spawning.
    /// </summary>
    private Vector3 point;

    // Use this for initialization
    void Start()
    {
        Invoke("Explosion1", 0.3f);
        Invoke("Explosion2", 0.5f);
        Invoke("Explosion3", 0.8f);
        Invoke("EndGame", 2f);
    }

    void Explosion1()
    {
        point = transform.position + new Vector3(-1f, -0.2f, 0f);
        Instantiate(tankExplosion, point, transform.rotation);
    }

    void Explosion2()
    {
        point = transform.position + new Vector3(1f, 0.5f, 0f);
        Instantiate(tankExplosion, point, transform.rotation);
    }

    void Explosion3()
    {
        point = transform.position + new Vector3(0f, 0.4f, 0f);
        Instantiate(tankExplosion, point, transform.rotation);
    }

    void EndGame()
    {
        TurnControl.Instance.gameOver = true;
    }
}
