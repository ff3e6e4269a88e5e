/*
 * Variant of the destruction swap that ignores trigger contact, so it runs only when
 * DestroyGameObjects is called directly. Instead of emitting a pooled effect, it plays a particle
 * system and can give a renderer a new material.
 */
using UnityEngine;
using BitStrap;


namespace DORSARA
{
    public class DestructionObjectTurnOff : DestructionObjectBase
	{

        public ParticleSystem _ParticleSystem;
		public Material _material;
        public MeshRenderer _render;

		protected override void OnTriggerEnter(Collider collider)
		{
			return;
		}

		public override void DestroyGameObjects()
		{
			if (_hasDestroyed) return;

			_ParticleSystem.Play();
			if (_material != null)
			{
				_render.material = _material;
			}
			_hasDestroyed = true;

			if (_shatterObject != null)
			{
				// Unlike the base class, the shatter object always snaps to the original's pose;
				// DoNotChangePosition is not consulted.
				_shatterObject.transform.position = _orginalObject.transform.position;
				_shatterObject.transform.rotation = _orginalObject.transform.rotation;
				_shatterObject.SetActive(true);
			}

			_orginalObject.SetActive(false);
		}
    }
}
