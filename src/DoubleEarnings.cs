/*
 * Plays a rewarded ad and disables the reward button as it starts. Only a finished video adds 100
 * to GlobalControl wealth, and the label then shows level earnings plus health bonus plus 100.
 * Skipped or failed videos only log.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class DoubleEarnings : MonoBehaviour
{
    public GameObject reward;
    public Text total;

    public void ShowRewardedVideo()
    {
        Advertisement.Show(new ShowOptions { resultCallback = HandleShowResult });
        reward.GetComponent<Button>().interactable = false;
    }

    void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            Debug.Log("Video completed - Offer a reward to the player");

            int wealthTotal = LevelStats.Instance.levelEarnings + LevelStats.Instance.healthBonus;
            // Example: earnings of 300 and a bonus of 50 display $450.
            wealthTotal = 100 + wealthTotal;
            
            GlobalControl.Instance.wealth = GlobalControl.Instance.wealth + 100;
            total.GetComponent<Text>().text = "$" + wealthTotal;
            
            
        }
        else if (result == ShowResult.Skipped)
        {
            Debug.LogWarning("Video was skipped - Do NOT reward the player");

        }
        else if (result == ShowResult.Failed)
        {
            Debug.LogError("Video failed to show");
        }
    }
}
