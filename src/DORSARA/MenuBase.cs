/*
 * Base for menus whose visibility drives the object's active state. Setting IsVisible to true
 * activates the object and calls SetStartButton, and ChanngeMenu hides this menu before showing
 * the target. Subclasses override the empty hooks.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace DORSARA
{
    public abstract class MenuBase : MonoBehaviour
    {
        protected GameObject _myEventSystem;

        [SerializeField]
        private GameObject _buttonFocus;

        private int _leveIndex;

        private bool _isVisible;

        public GameObject ButtonFocus
        {
            get { return _buttonFocus; }
            set { _buttonFocus = value;}
        }

        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                _isVisible = value;
               
                gameObject.SetActive(value);

                 if (value)
                {
                    SetStartButton();
                }
            }
        }

        public int LevelIndex
        {
            get { return _leveIndex; }
            set { _leveIndex = value; }
        }

        void Awake()
        {
            // Found by name once in Awake; it is null if no active object is named EventSystem.
            _myEventSystem = GameObject.Find("EventSystem");

         
        }

        public virtual void ChanngeMenu(MenuBase menu)
        {
            // Because hiding comes first, passing this same menu leaves it visible.
            IsVisible = false;

            menu.IsVisible = true;
        }

        public virtual void SetStartButton()
        {

        }

        public virtual void ResetMenu()
        {

        }

        public virtual void SetStartButtonEmpty()
        {

        }
    }

}
