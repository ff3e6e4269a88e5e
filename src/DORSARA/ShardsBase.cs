/*
 * Toggles one fragment between hidden and physical. Activate makes the rigidbody non-kinematic and
 * shows the mesh, ActivateWithForce also applies an impulse explosion, and Deactivate reverses
 * both and disables the object. Reset fills both references from this object.
 */
using UnityEngine;

namespace DORSARA
{
    public class ShardsBase : MonoBehaviour 
    {
        [SerializeField]
        private Rigidbody _rb = null;

        [SerializeField]
        private MeshRenderer _meshRenderer = null;

        private void Reset()
        {
            _rb = GetComponent<Rigidbody>();
            _meshRenderer = GetComponent<MeshRenderer>();
        }

        public void Activate()
        {
            _rb.isKinematic = false;
            _meshRenderer.enabled = true;
        }

        public void ActivateWithForce(float force, Vector3 center, float radius, float upward)
        {
            _rb.isKinematic = false;
            _meshRenderer.enabled = true;
            // Comes after isKinematic is cleared, because forces on a kinematic body have no
            // effect.
            _rb.AddExplosionForce(force, center, radius ,upward,ForceMode.Impulse);
        }

        public void Deactivate()
        {
            // Only this method checks for missing references; Activate and ActivateWithForce need
            // both set.
            if(_rb != null)
                _rb.isKinematic = true;
            if (_meshRenderer != null)
                _meshRenderer.enabled = false;
            gameObject.SetActive(false);
        }
    }
}
