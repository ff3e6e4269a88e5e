/*
 * Loads a scene by name or build index directly through SceneManager.LoadScene.
 */
using UnityEngine.SceneManagement;

public static class LoadingScreenProBase
{
    public static void LoadScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }

    public static void LoadScene(int sceneIndex)
    {
        SceneManager.LoadScene(sceneIndex);
    }
}
