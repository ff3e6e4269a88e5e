/*
 * Triggers a baked CaronteFX destruction. Destroy switches the CRAnimation to animate, plays the
 * audio source if one is set, hides every object in _go and plays every particle system. Reset
 * fills the animation reference from this object in the editor.
 */
using CaronteFX;
using UnityEngine;

namespace DORSARA
{
    public class DestructionBakedBase : MonoBehaviour
    {
        [SerializeField]
        private CRAnimation _crAnimation = null;

        [SerializeField]
        private Rigidbody[] _rb = null;

        [SerializeField]
        private GameObject[] _go = null;

        [SerializeField]
        private ParticleSystem[] _particleSystem = null;

        [SerializeField]
        private AudioSource _audioClip = null;

        private void Reset()
        {
            _crAnimation  = GetComponent<CRAnimation>();
        }

        public void Destroy()
        {
            // _crAnimation must be set, and _go and _particleSystem must be non-null arrays,
            // though empty ones are fine.
            _crAnimation.animate = true;
            if (_audioClip != null)
                _audioClip.Play();
            
            foreach (var g in _go)
            {
                g.SetActive(false);
            }

            foreach (var p in _particleSystem)
            {
                p.Play();
            }
        }
    }
}
