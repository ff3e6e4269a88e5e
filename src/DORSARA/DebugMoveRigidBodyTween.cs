/*
 * Inspector button that moves a rigidbody through three transforms in a linear DOTween sequence,
 * one second per leg and three seconds in all.
 */
using UnityEngine;
using DG.Tweening;

namespace DORSARA
{
	public class DebugMoveRigidBodyTween : MonoBehaviour
	{
		public Transform start;
		public Transform mid;
		public Transform end;

		public Rigidbody _Rigidbody;

		[BitStrap.Button]
		public void MoveObject()
		{
			var sequence = DOTween.Sequence();
			sequence.Append(_Rigidbody.DOMove(start.position, 1f).SetEase(Ease.Linear));
			sequence.Append(_Rigidbody.DOMove(mid.position, 1f).SetEase(Ease.Linear));
			sequence.Append(_Rigidbody.DOMove(end.position, 1f).SetEase(Ease.Linear));
		}
	}
}
