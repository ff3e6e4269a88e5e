/*
 * Scene-wide singleton holding inspector-set layer masks that the scorers and actions read for
 * their physics queries.
 */
using UnityEngine;

namespace DORSARA
{
    public sealed class LayersHelper : SingletonMonoBehaviour<LayersHelper>
    {
        public LayerMask playerLayer;
        public LayerMask enemyLayer;
        public LayerMask roomLayer;
        public LayerMask coverLayer;
        public LayerMask staticLayer;
        public LayerMask obstacleLayer;
    }

}
