using UnityEngine;

namespace DORSARA
{
        /// <summary>
        /// Scrolls content by speed per second, starting at the top at position 1.
        /// </summary>
        public class AutoScrollRectBase : MonoBehaviour
        {
            public UnityEngine.UI.ScrollRect myScrollRect;
            public UnityEngine.UI.Scrollbar newScrollBar;
            bool doScroll;
            public float speed;

            public void Start()
            {
                myScrollRect.verticalNormalizedPosition = 1f;

            }

            public void ToggleScroll()
            {

                myScrollRect.verticalNormalizedPosition = 1;
            }

            void Update()
            {

                // speed is per second, so the scroll speed does not depend on the frame rate; the
                // position stays within 0 (bottom) and 1 (top).
                myScrollRect.verticalNormalizedPosition = Mathf.Clamp01(myScrollRect.verticalNormalizedPosition + speed * Time.deltaTime);


            }

        }

}
