/*
 * Shows each tutorial prompt once: it slides in, holds, slides back and fades out. Saved player
 * flags skip prompts already shown, and the flag is set as soon as the tween starts. Global events
 * hide the prompt by zeroing its alpha and marking it shown, while a resume makes it visible
 * again. The sequence runs on unscaled time so it keeps playing during a pause, and at the end it
 * may spawn a follow-up prefab.
 */
using UnityEngine;
using BitStrap;
using DG.Tweening;

namespace DORSARA
{
	public class DisplayInfoPromptBase : MonoBehaviour
	{
		public GameObject _startButton;
		public RectTransform _rect;
		public float position;
		public float waitTime;
		float startPos;
		public int TutorialIndex;
		/// <summary>
		/// True means the prompt counts as already shown, which suppresses both the slide in Start
		/// and the follow-up spawn in MoveCompleted.
		/// </summary>
		bool HasShow;
		public CanvasGroup _CanvasGroup;


		public GameObject nextPrefab;

		public DisplayInfoPromptBase()
		{

		}

		void OnEnable()
		{
			GlobalEventsBase.Instance.OnAllEnemiesDead += HidePrompt;
			GlobalEventsBase.Instance.OnGamePaused += HidePrompt;
			GlobalEventsBase.Instance.OnPlayerDiedAndNeedRestart += HidePrompt;

            GlobalEventsBase.Instance.OnGameResumed += ShowPrompt;

			GlobalEventsBase.Instance.OnLevelGameStarted += HidePrompt;
		}

		void ShowPrompt()
		{
			_CanvasGroup.alpha = 1;
			HasShow = false;
		}

        void HidePrompt()
		{
			_CanvasGroup.alpha = 0;
			HasShow = true;
		}

		public void ResumeGame()
		{
        }

		void Start()
		{
			// An index outside 1 to 4 leaves HasShow false, so the prompt always plays and no flag
			// is saved.
			switch (TutorialIndex)
			{
				case 1:
					if (GlobalGameStatistics.Instance._playerData.HasShowedTutorial01)
					{
						HasShow = true;
					}
					break;

				case 2:
					if (GlobalGameStatistics.Instance._playerData.HasShowedTutorial02)
					{
						HasShow = true;
					}
					break;

				case 3:
					if (GlobalGameStatistics.Instance._playerData.HasShowedTutorial03)
					{
						HasShow = true;
					}
					break;

				case 4:
					if (GlobalGameStatistics.Instance._playerData.HasShowedTutorial04)
					{
						HasShow = true;
					}
					break;
				default:
                    break;

			}


            if (HasShow)
            {
				return;
            }

			// The current x is kept as the return point for the slide back.
			startPos = _rect.anchoredPosition.x;

			DG.Tweening.Sequence sequence = DOTween.Sequence()
				.SetUpdate(true);

			sequence.Append(_rect.DOAnchorPosX(position, 1).SetUpdate(true))
			        .AppendInterval(waitTime).SetUpdate(true)
			.Append(_rect.DOAnchorPosX(startPos, 1).SetUpdate(true))
			.Append(_CanvasGroup.DOFade(0, 1).SetUpdate(true))
			        .AppendCallback(MoveCompleted)
			.SetUpdate(true);

            switch (TutorialIndex)
            {
				case 1:
					GlobalGameStatistics.Instance._playerData.HasShowedTutorial01 = true;
					break;

				case 2:
					GlobalGameStatistics.Instance._playerData.HasShowedTutorial02 = true;
					break;

				case 3:
					GlobalGameStatistics.Instance._playerData.HasShowedTutorial03 = true;
					break;

				case 4:
					GlobalGameStatistics.Instance._playerData.HasShowedTutorial04 = true;
					break;
				default:
					break;

			}

		}

		void MoveCompleted()
		{
			// A hide event during the tween sets HasShow, so the next prefab is not spawned even
			// though the sequence still finishes.
			if (nextPrefab != null && !HasShow)
            {
				Instantiate(nextPrefab);
			}
		}
	}
}
