/*
 * Activates every object in GameObjects when EnableObjects is called. A null entry throws and
 * stops the rest.
 */
using UnityEngine;  namespace DORSARA {
public class EnableGameObjects : MonoBehaviour
{
    public GameObject[] GameObjects;

    public void EnableObjects()
    {
        EnableAllObjects();
    }

    private void EnableAllObjects()
    {
        foreach (var listedObject in GameObjects)
        {
            listedObject.SetActive(true);
        }
    }
}
}
