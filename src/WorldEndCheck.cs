/*
 * On finishing a world, saves progress as nextWorld only when progress is at or below WorldID, so
 * replaying an earlier world leaves later progress alone.
 */
using UnityEngine;

public class WorldEndCheck : MonoBehaviour
{
    public int WorldID;
    public int nextWorld;

    public void SetWorldStatus()
    {
        int worldProgression = GlobalControl.Instance.currentWorld;
        if (worldProgression <= WorldID)
        {
            GlobalControl.Instance.currentWorld = nextWorld;
            GameSave.SaveGame();
        }
    }
}
