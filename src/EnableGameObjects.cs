using UnityEngine;  namespace DORSARA {
public class EnableGameObjects : MonoBehaviour
{
    public GameObject[] GameObjects;

    public void EnableObjects()
    {
        CheckLevelIndex();
    }

    /// <summary>
    /// Every listed object is activated. The current level is not consulted.
    /// </summary>
    private void CheckLevelIndex()
    {
        foreach (var gameObject in GameObjects)
        {
            gameObject.SetActive(true);
        }
    }
}
}
