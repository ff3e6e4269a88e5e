/*
 * Tracks whether any camera renders this object using Unity's visibility callbacks; it reads false
 * until the first OnBecameVisible.
 */
using BitStrap;
using UnityEngine;

namespace DORSARA
{
	public class EnemyIsVisible : MonoBehaviour
	{

		bool _isVisible;
		public bool IsVisible
		{
			get { return _isVisible; }
		}

		void OnBecameInvisible()
		{
			_isVisible = false;
		}

		void OnBecameVisible()
		{
			_isVisible = true;
		}
	}
}
