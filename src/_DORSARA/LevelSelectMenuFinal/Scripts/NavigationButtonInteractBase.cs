/*
 * A navigation button whose arrow graphic gives a short punch on press: it moves left or right for
 * those directions, while Up and Down produce no movement.
 */
using BitStrap;
using DG.Tweening;
using DORSARA;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace _DORSARA.LevelSelectMenuFinal.Scripts {
	public class NavigationButtonInteractBase : ButtonInteractBase {
		private Vector3 _arrowStartPosition;
		[SerializeField]
		private RectTransform _arrow;

		public enum Direction
		{
			Left,
			Right,
			Up,
			Down
		}

		[SerializeField]
		private Direction _direction;
		public override void Pressed() {
			base.Pressed();

		}

		private void Start() {
			_arrowStartPosition = _arrow.anchoredPosition;
		}
		
		public void DoPressAnimation()
		{
			// The running tween is killed and the arrow snapped back to the position captured in
			// Start, so repeated presses never drift it; Start must have run first.
			_arrow.DOKill();
			_arrow.anchoredPosition = _arrowStartPosition;
			if (_direction == Direction.Left)
				_arrow.DOPunchPosition(new Vector3(-10, 0, 0), 0.5f, 0, 1);
			else if (_direction == Direction.Right)
				_arrow.DOPunchPosition(new Vector3(10, 0, 0), 0.5f, 0, 1);

		}
	}
}
