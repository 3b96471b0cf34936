/*
 * Opens the platform's achievements screen through Unity's Social API.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;


public class Achievements : MonoBehaviour
{

    public void ShowAchievements()
    {
        Social.ShowAchievementsUI();
    }


}
