/*
 * Lays a row of arrow images, held as CanvasGroups, along the line between two points, one unit
 * apart and turned to face along it. Images past the line's length are hidden, and HideArrows
 * hides all of them. EnableArrows and DisableArrows tween or reset tmpFadeValue under the tween id
 * ArrowFade.
 */
using UnityEngine;
using DG.Tweening;

namespace DORSARA
{
    public class CoverIndicator : MonoBehaviour
    {
        [SerializeField]
        CanvasGroup[] _images;

        float _coverLength;

        float tmpFadeValue = 1.0f;

        public float CoverLength
        {
            get { return _coverLength; }
            set { _coverLength = value; }
        }

        public void EnableArrowsToLength(Vector3 posStart, Vector3 posEnd)
        {
            Vector3 tmpStart = posStart;
            Vector3 tmpEnd = posEnd;

            float lengthBetween = Vector3.Distance(tmpStart, tmpEnd);

            // Dividing by 1 gives one entry per world unit, so stepLength is 1. For points 3.5
            // units apart, the loop places images at 0, 1, 2 and 3 units, which is four images.
            float numberEntries = (lengthBetween / 1.0f);
            float stepLength = lengthBetween / numberEntries;

            Vector3 targetPositionDirection = (posEnd - posStart).normalized;
            Quaternion targetRotation = Quaternion.LookRotation(targetPositionDirection);

            int usedImages = 0;

            for (int i = 0; i <= numberEntries && i < _images.Length; i++)
            {
                if(_images[i] == null)
                {
                    return;
                }

                _images[i].transform.position = tmpStart;
                _images[i].alpha = 1.0f;
                _images[i].transform.rotation = targetRotation;
                // The two extra turns, 90 degrees about local z and then -90 degrees about local
                // y, orient each image relative to the look rotation.
                _images[i].transform.Rotate(new Vector3(0, 0, 1), 90);
                _images[i].transform.Rotate(new Vector3(0.0f, 1.0f, 0), -90);

                tmpStart = Vector3.MoveTowards(tmpStart, tmpEnd, stepLength);

                usedImages++;
            };

            // Hides every image the loop above did not place.
            for (int i = usedImages; i < _images.Length; i++)
            {
                _images[i].alpha = 0.0f;
            }
        }

        public void EnableArrows()
        {
            DOTween.To(() => tmpFadeValue,
             (x) => tmpFadeValue = x,
              1.6f,
               0.3f).SetId("ArrowFade");
        }

        public void DisableArrows()
        {
            DOTween.Kill("ArrowFade");
            tmpFadeValue = 0.0f;
        }

        public void HideArrows()
        {
            for (int i = 0; i < _images.Length; i++)
            {
                _images[i].alpha = 0.0f;
            }
        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
