/*
 * Leaves a decal where this object's particles hit something on a layer in _layerMask. Start
 * caches the ParticleSystem and the event list, which OnParticleCollision reuses on every call.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DORSARA
{
    public class ParticleCollisionDecalSpawner : MonoBehaviour
    {
        [SerializeField]
        private LayerMask _layerMask;

        [SerializeField]
        private GameObject _decalPrefab;

        private ParticleSystem _part;
        private List<ParticleCollisionEvent> _collisionEvents;
        private bool _toggle;

        private void Start()
        {
            _part = GetComponent<ParticleSystem>();
            _collisionEvents = new List<ParticleCollisionEvent>();
        }

        private void OnParticleCollision(GameObject other)
        {
            int numCollisionEvents = _part.GetCollisionEvents(other, _collisionEvents);
            int i = 0;
            int dynamicLayer = (1 << other.layer);
            while (i < numCollisionEvents)
            {
                // The layer test depends only on other, so it passes or fails for every event of
                // one call.
                if ((_layerMask.value & dynamicLayer) > 0)
                {
                    // _toggle limits output. A call that starts false spawns one decal, then stops
                    // at the next qualifying event. A call that starts true only clears the flag
                    // and spawns nothing.
                    if (_toggle)
                    {
                        _toggle = !_toggle;
                        break;
                    }
                    Vector3 pos = _collisionEvents[i].intersection;
                    // Each decal takes this emitter's rotation and gets a random whole-degree spin
                    // about world up. It is then flattened to Y 0.08, with one random 1.3 to 2
                    // scale on X and Z.
                    GameObject decal = Instantiate(_decalPrefab, pos, transform.rotation);
                    decal.transform.Rotate(Vector3.up, Random.Range(0, 360), Space.World);
                    var randomScale = UnityEngine.Random.Range(1.3f, 2f);
                    decal.transform.localScale = new Vector3(randomScale, 0.08f, randomScale);
                    _toggle = !_toggle;
                }
                i++;
            }
        }
    }

    public class ParticleDecalData
    {
        public Vector3 Position;
        public float Size;
        public Vector3 Rotation;
        public Color Color;
    }
}
