/*
 * Fades a CanvasGroup fully in or out, over one second or over a quarter second for the Fast
 * variants, without changing interactable or raycast blocking.
 */
using BitStrap;
using DG.Tweening;
using UnityEngine;

namespace _DORSARA.LevelSelectMenuFinal.Scripts {
	public class UIFadeObjectBase : MonoBehaviour {

		[SerializeField]
		private CanvasGroup _canvasGroup;

		public void FadeOut()
		{
			_canvasGroup.DOFade(0,1);
		}
		public void FadeIn()
		{
			_canvasGroup.DOFade(1,1);
		}
		public void FadeOutFast()
		{
			_canvasGroup.DOFade(0, 0.25f);
		}
		public void FadeInFast()
		{
			_canvasGroup.DOFade(1, 0.25f);
		}
	}
}
