using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Adds this level's earnings to the player's money once, when the turn controller reports a death
/// game over, and saves it as LevelStats does.
/// </summary>
public class DeathStats : MonoBehaviour
{
    public Text earningsText;

    bool levelDone;

    // Use this for initialization
    void Start()
    {
        levelDone = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (TurnControl.Instance.gameOverDeath == true)
        {
            LevelComplete();
        }
    }

    void LevelComplete()
    {
        // Update keeps calling this while gameOverDeath stays true, so the flag stops the earnings
        // being added again every frame.
        if (levelDone == false)
        {
            earningsText.text = "$" + LevelStats.Instance.levelEarnings;
            int wealth = GlobalControl.Instance.wealth;
            int newWealth = LevelStats.Instance.levelEarnings + wealth;
            GlobalControl.Instance.wealth = newWealth;
            GameSave.SaveGame();

            levelDone = true;
        }
    }
}
