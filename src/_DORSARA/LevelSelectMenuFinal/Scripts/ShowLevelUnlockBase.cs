/*
 * Queues unlock banners and plays them one at a time. ShowUnlock appends a message and starts
 * playback only when that message is the sole entry. Done removes the head of the queue and starts
 * the next message if any remain.
 */
using BitStrap;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace _DORSARA.LevelSelectMenuFinal.Scripts {
	public class ShowLevelUnlockBase : MonoBehaviour {

		[SerializeField]
		private RectTransform _rectTransform;

		[SerializeField]
		private CanvasGroup _canvasGroup;

		[SerializeField]
		private AudioSource _audioSource;

		[SerializeField]
		private AudioSource _audioSourceConfirm;

		[SerializeField]
		private Text _text;

		private Vector3 pos;

		private string _setText;

		public Ease _ease;

		List<string> _messages = new List<string>();

		public void ShowUnlock(string text)
		{
			_messages.Add(text);

			// The confirm sound plays on every call, even when the message has to wait in the
			// queue.
			_audioSourceConfirm.Play();

			if(_messages.Count == 1)
			{
				AddShowUnlock();
			}
		}
		public void AddShowUnlock()
		{
			// Saves the resting position so Done can put the banner back for the next message.
			pos = _rectTransform.localPosition;


			_canvasGroup.alpha = 1;
			_text.text = _messages[0];


			_audioSource.Play();
			_canvasGroup.DOFade(1,1);

			var sequence = DOTween.Sequence();

			// Slides to local Y -535 over 1 s, holds, waits 1 s, slides to -1000 in 0.5 s, fades
			// out over 1 s, then calls Done; SetUpdate(true) runs it on unscaled time.
			sequence.Append(_rectTransform.DOLocalMoveY(-535, 1).SetEase(_ease).SetUpdate(true)).Append(_canvasGroup.DOFade(1,1)).AppendInterval(1).SetUpdate(true).AppendCallback(()=> AddGlobalPointsForUnlockLevel())
			.Append(_rectTransform.DOLocalMoveY(-1000, 0.5f).SetEase(_ease).SetUpdate(true)).Append(_canvasGroup.DOFade(0, 1)).AppendCallback(() => Done()).SetUpdate(true);
		}

		private void AddGlobalPointsForUnlockLevel()
		{
		}
		void Done()
		{
			_canvasGroup.alpha = 0;
			_rectTransform.localPosition = pos;

			_messages.RemoveAt(0);

			if(_messages.Count > 0)
			{
				AddShowUnlock();
			}
		}
	}
}
