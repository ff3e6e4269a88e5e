using UnityEngine;

namespace DORSARA
{
        /// <summary>
        /// Scrolls content upward every frame by speed, starting at the top at position 1.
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

                // The step is added each frame with no deltaTime and no clamp, so the scroll speed
                // depends on the frame rate.
                myScrollRect.verticalNormalizedPosition += speed;


            }

        }

}
