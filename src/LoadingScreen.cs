using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads a scene by its build index.
/// </summary>
public class LoadingScreen : MonoBehaviour {

    public static void LoadScene (int sceneIndex) {
        SceneManager.LoadScene(sceneIndex);
    }
}
