using UnityEngine;

namespace DORSARA
{
    /// <summary>
    ///     MonoBehaviour that holds the global layer masks used in the game.
    /// </summary>
    public sealed class LayersManagerComponent : MonoBehaviour
    {
        public static LayersManagerComponent instance;

        // layers of the different entities in the game
        public LayerMask unitsLayer;
        public LayerMask obstacleLayer;
       

        private void Awake()
        {
            // The first instance becomes the global one. Later copies log a warning and destroy
            // their whole GameObject after 0.01 s.
            if (instance == null)
            {
                instance = this;
            }
            else
            {
                Debug.LogWarning(this + " multiple " + this + " found in the scene");
                Destroy(gameObject, 0.01f);
            }
        }
    }
}
