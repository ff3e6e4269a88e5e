/*
 * Swaps an intact object for its shards. Destruct, also an inspector button, first invokes
 * OnDestruction. It then turns on each shard, with an explosion impulse when _addForce is set,
 * plays the effects, and hides the base pieces last.
 */
using UnityEngine;
using UnityEngine.Events;

namespace DORSARA
{
    public class DestructionBase : MonoBehaviour
    {
        [SerializeField]
        private ShardsBase[] _base = null;

        [SerializeField]
        private ShardsBase[] _shards = null;

        // Explosives
        [SerializeField, Header("Explosives")]
        private bool _addForce = false;

        [SerializeField]
        private float _force = 0f;

        [SerializeField]
        private float _radius = 0f;

        [SerializeField]
        private Vector3 _centerOffset = Vector3.zero;



        [Header("Effects")]
        [SerializeField]
        private ParticleSystem[] _particleSystem = null;

        // Events
        [Header("Events")]
        public UnityEvent OnDestruction;

        [BitStrap.Button]
        public void Destruct()
        {
            OnDestruction.Invoke();

            for (int i = 0; i < _shards.Length; i++)
            {
                var shard = _shards[i];
                if (_addForce)
                {
                    // The blast centre is the world position plus an unrotated offset, e.g.
                    // (0,1,0) + (0,0.5,0) = (0,1.5,0). An upward modifier of 0 adds no extra lift.
                    shard.ActivateWithForce(_force, transform.position + _centerOffset, _radius ,0);
                    continue;
                }
                shard.Activate();
            }

            foreach (var v in _particleSystem)
            {
                v.Play();
            }

            foreach (var b in _base)
            {
                b.Deactivate();
            }
        }
    }
}
