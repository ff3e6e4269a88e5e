using UnityEngine;

namespace DORSARA
{
    /// <summary>
    /// The object ParticleSplatterBase finds by name and hands each particle hit to. Nothing in
    /// the scripts reads a decal back, so a hit is taken and kept nowhere.
    /// </summary>
    public class ParticleDecalPool : MonoBehaviour
    {
        public void ParticleHit(ParticleCollisionEvent particleCollisionEvent)
        {
        }
    }
}
