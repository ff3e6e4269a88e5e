/*
 * Swaps an intact object for its shattered version once, and emits a pooled destruction effect at
 * the intact object's position and rotation. The swap starts when a collider with a non-kinematic
 * Rigidbody and the HitBox tag enters the trigger, or when DestroyGameObjects is called directly.
 */
using UnityEngine;
using BitStrap;

namespace DORSARA
{
	public class DestructionObjectBase : MonoBehaviour
	{
		[SerializeField]
		protected GameObject _orginalObject;

		[SerializeField]
		protected GameObject _shatterObject;

		[SerializeField]
		protected EffectPoolManager.EffectPool.Objects _effect;

		public bool DoNotChangePosition;

		/// <summary>
		/// Set before the swap, so any later call from the trigger or a subclass returns early;
		/// nothing here resets it.
		/// </summary>
		protected bool _hasDestroyed = false;

		[Button]
		public virtual void DestroyGameObjects()
		{
			if (_hasDestroyed) return;

			EffectPoolManager.Instance.EmittObjectDestroyed(_orginalObject.transform.position,_orginalObject.transform.rotation , _effect);

			_hasDestroyed = true;

			if (_shatterObject != null)
			{

				// With DoNotChangePosition set, the shatter object keeps its own placed pose
				// instead of snapping to the original.
				if (!DoNotChangePosition)
				{
					_shatterObject.transform.position = _orginalObject.transform.position;
					_shatterObject.transform.rotation = _orginalObject.transform.rotation;
				}

				_shatterObject.SetActive(true);
			}

			_orginalObject.SetActive(false);
		}

		protected virtual void OnTriggerEnter(Collider collider)
		{

			// Colliders without a Rigidbody are ignored before the tag is checked.
			var rigidBody = collider.GetComponent<Rigidbody>();

			if (rigidBody == null)
			{
				return;
			}

			if (collider.CompareTag("HitBox") && !rigidBody.isKinematic)
			{
				DestroyGameObjects();
			}
		}
	}
}
