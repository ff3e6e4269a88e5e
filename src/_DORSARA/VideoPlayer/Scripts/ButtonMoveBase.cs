/*
 * Waits five seconds through WaitForRealSeconds, then slides a UI element to endPos on local X
 * over one second and gives UI focus to a chosen object. The tween uses independent update, so it
 * also runs while the time scale is 0.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

namespace _DORSARA.VideoPlayer.Scripts
{
    public class ButtonMoveBase : MonoBehaviour
    {
        public RectTransform _rect;
        public float endPos;
        public GameObject _GameObject;
        
        private void Start()
        {
            // Started by name as a string, so renaming the coroutine method means updating this
            // string too.
            StartCoroutine("MoveInMenu");
        }
        
        private IEnumerator MoveInMenu()
        {
            yield return new WaitForRealSeconds(5);
            _rect.DOLocalMoveX(endPos, 1).SetUpdate(true);
            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(_GameObject);
        }
    }
}
