/*
 * Turns a particle system's collisions into decals. Start finds the pool object by the name in
 * DecalPool, and each OnParticleCollision copies that collision's events into a reused list and
 * passes every event to ParticleDecalPool.ParticleHit.
 */
#region

using System.Collections.Generic;
using UnityEngine;

#endregion

namespace DORSARA
{
    public class ParticleSplatterBase : MonoBehaviour
    {
        #region Fields

        private ParticleSystem _particleEmitter;

        private List<ParticleCollisionEvent> _collisionEvents;

        public string DecalPool;

        private ParticleDecalPool ParticleDecalPool;

        #endregion

        #region Unity_Methods

        private void Start()
        {
            _particleEmitter = GetComponent<ParticleSystem>();
            _collisionEvents = new List<ParticleCollisionEvent>();

            // Throws if no active object with that name exists when Start runs, since
            // GameObject.Find then returns null.
            ParticleDecalPool = GameObject.Find(DecalPool).GetComponent<ParticleDecalPool>();
        }

        private void OnParticleCollision(GameObject other)
        {
            // The list is refilled on every call, so events from earlier collisions never carry
            // over.
            ParticlePhysicsExtensions.GetCollisionEvents(_particleEmitter, other, _collisionEvents);
            for (int i = 0; i < _collisionEvents.Count; i++)
            {
                ParticleDecalPool.ParticleHit(_collisionEvents[i]);
            }
        }

        private void EmittAtPosition(ParticleCollisionEvent particleCollisionEvent)
        {
        }

        #endregion
    }
}
