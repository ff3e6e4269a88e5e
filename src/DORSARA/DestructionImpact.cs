/*
 * Plays one particle system on destruction and ignores calls while it is still playing; subclasses
 * override DestroyObject.
 */
using UnityEngine;
using UnityEngine.Events;

namespace DORSARA
{
    public class DestructionImpact : MonoBehaviour
    {
        [SerializeField]
        private ParticleSystem _particleSystem = null;

        public virtual void DestroyObject()
        {
            if(_particleSystem.isPlaying)
                return;
            _particleSystem.Play();
        }
    }
}
