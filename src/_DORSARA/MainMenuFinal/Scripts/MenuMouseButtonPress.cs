/*
 * Forwards a mouse press on a menu button to the level selection's StartLevel; the canvas group
 * field is not read here.
 */
using UnityEngine;
namespace _DORSARA.MainMenuFinal.Scripts {
	public class MenuMouseButtonPress : MonoBehaviour {

		public LevelSelectionMenuFinalBase _leveselection;
		public CanvasGroup _CanvasGroup;

		public void ButtonMousePressed() {

            _leveselection.StartLevel();
        }

		void Update () {

		}
	}
}
