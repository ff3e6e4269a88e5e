/*
 * Shows one objective row on the level-end screen. Setters fill the description and value texts.
 * When the inherited slider count ends on a row flagged completed, it shows "COMPLETED", tints the
 * bar, flashes the fill, shakes the row and plays a sound.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DORSARA
{
	public class LevelDataObjectiveUi : LevelDataUiBase
	{
		[SerializeField] private Text _objectiveDescriptionText;
		[SerializeField] private Text _objectiveCompletedText;
		[SerializeField] private Image _objectiveCompletedColorBar;
		[SerializeField] private Image _objectiveCompletedColorFill;
		[SerializeField] private AudioSource _challengeCompletedSound;

		public bool IsObjectiveCompleted { get; set; }

		public void SetObjectiveDespcription(string text)
		{
			_objectiveDescriptionText.text = text;
		}

		public void SetObjectiveValue(float value)
		{
			ValueText.text = value.ToString();
		}

		public void SetObjectiveValueDescription(string text)
		{
			ValueDescriptionText.text = text;
		}

		protected override void SliderEnded()
		{
			base.SliderEnded();
			if (IsObjectiveCompleted)
			{
				_objectiveCompletedText.text = "COMPLETED";
				// All four channels are overwritten, so the bar ends up half-transparent (0, 1,
				// 0.5, 0.5) whatever colour it started from.
				var newColor = Color.green;
				newColor.a = 0.5f;
				newColor.r = 0;
				newColor.g = 1;
				newColor.b = 0.5f;
				_objectiveCompletedColorBar.color = newColor;
				// Fades the fill up to 0.25 over 0.2 s, then CompletedFade brings it back to 0,
				// giving one short flash.
				_objectiveCompletedColorFill.DOFade(0.25f, 0.2f).OnComplete(CompletedFade);
				GetComponent<RectTransform>().DOShakePosition(1f, 2, 10);
				_challengeCompletedSound.Play();
			}
		}

		private void CompletedFade()
		{
			_objectiveCompletedColorFill.DOFade(0, 0.2f);
		}
	}
}
