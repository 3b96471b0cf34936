/*
 * Resets the time scale to 1 and loads the given scene index through LoadingScreen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadSceneOnClick : MonoBehaviour {

    public void LoadByIndex(int sceneIndex)
    {
        Time.timeScale = 1f;
        LoadingScreen.LoadScene(sceneIndex);
    }
	
}
