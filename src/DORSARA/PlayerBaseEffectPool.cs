/*
 * Makes sure an EffectPoolManager exists when the player wakes: if a scene search finds none, the
 * EffectsPool prefab is loaded from Resources and instantiated.
 */
using UnityEngine;

namespace DORSARA
{
    public class PlayerBaseEffectPool : MonoBehaviour
    {
        // Use this for initialization
        void Awake()
        {
            CheckForEffectPoolManager();
        }

        void CheckForEffectPoolManager()
        {
            var effectPoolManager = (EffectPoolManager) FindObjectOfType(typeof(EffectPoolManager));

            if (effectPoolManager)
            {
                Debug.Log("Found Effect Manager");
            }
            else
            {
                Debug.Log("No Effect manager, creating one");
                // Resources.Load returns null when no such prefab exists, and Instantiate then
                // throws.
                GameObject toBeInstantiated = GameObject.Instantiate(Resources.Load("EffectsPool", typeof(GameObject))) as GameObject;
            }
        }
    }
}
