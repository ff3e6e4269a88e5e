/*
 * Drives an edge-of-screen arrow for one enemy. Update hides the marker while the player is frozen
 * or dead, and otherwise shows it while the enemy is alive and visible, or attacking.
 * ShowMarkerAtPosition hides the canvas group when the enemy projects inside the screen. When it
 * does not, the method pins the arrow to the screen edge along the direction from the screen
 * centre, turns it to point that way, and scales it by distance.
 */
#region

using UnityEngine;

#endregion

namespace DORSARA
{
    public class EnemyOffScreenIndicator : MonoBehaviour
    {
        #region Fields

        public UIExitLocation _exitLocationUI;

        private BasicContextProvider _basicContextProvider;

        private Camera _cameraMain;

        #endregion

        #region Unity_Methods

        private void Start()
        {
            _basicContextProvider = GetComponent<BasicContextProvider>();
            _cameraMain = GlobalEnemyManager.Instance.MainCamera;
        }

        private void Update()
        {
            if (GlobalEnemyManager.Instance.PlayerBase.PlayerState == PlayerBase.State.Freeze ||
                GlobalEnemyManager.Instance.PlayerBase.PlayerState == PlayerBase.State.Dead)
            {
                _exitLocationUI._CanvasGroupLocation.alpha = 0f;
            }
            else if (_basicContextProvider.isVisibleBig && _basicContextProvider.isAlive)
            {
                ShowMarkerAtPosition(transform.position);
            }
            else if (_basicContextProvider.EnemyState == BasicContextProvider.State.Attack)
            {
                ShowMarkerAtPosition(transform.position);
            }
            else
            {
                _exitLocationUI._CanvasGroupLocation.alpha = 0f;
            }
        }

        #endregion

        #region Methods

        private void ShowMarkerAtPosition(Vector3 pos)
        {
            Vector3 screenPos = _cameraMain.WorldToScreenPoint(pos);

            // Inside means in front of the camera (positive depth) and strictly within the pixel
            // rectangle.
            if (screenPos.z > 0 && screenPos.x > 0f && screenPos.x < Screen.width && screenPos.y > 0f && screenPos.y < Screen.height)
            {
                _exitLocationUI.arrow.transform.position = screenPos;
                _exitLocationUI.arrow.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
                _exitLocationUI._CanvasGroupLocation.alpha = 0f;
            }

            else
            {
                _exitLocationUI._CanvasGroupLocation.alpha = 1f;
                Vector3 screenMid = new Vector3(Screen.width, Screen.height, 0f) / 2f;

                screenPos -= screenMid;

                // Behind the camera (negative depth) the projection is mirrored through the
                // centre, so the point is flipped back.
                if (screenPos.z < 0)
                {
                    screenPos *= -1;
                }

                float angle = Mathf.Atan2(screenPos.y, screenPos.x);
                // Subtracting 90° makes the arrow's up axis point along the direction. It also
                // makes cos proportional to the offset's y and sin to minus its x, so slope equals
                // -y/x.
                angle -= 90f * Mathf.Deg2Rad;

                float cos = Mathf.Cos(angle);
                float sin = Mathf.Sin(angle);

                screenPos = screenMid + new Vector3(sin * 150f, cos * 150f, 0f);

                float slope = cos / sin;

                Vector3 screenBounds = screenMid * 1f;

                // These cases find where the ray from the centre leaves the screen: first on the
                // top or bottom edge, then on a side edge if that point lies past a side. Example
                // on 1920×1080 with an offset of (1440, 200): the top edge gives x = 540 × 1440 /
                // 200 = 3888, beyond 960, so the side gives (960, 133.3), which becomes (1920,
                // 673.3) after adding the centre.
                if (cos > 0)
                {
                    screenPos = new Vector3(-screenBounds.y / slope, screenMid.y, 0);
                }
                else
                {
                    screenPos = new Vector3(screenBounds.y / slope, -screenMid.y, 0);
                }

                if (screenPos.x > screenBounds.x)
                {
                    screenPos = new Vector3(screenBounds.x, -screenBounds.x * slope, 0f);
                }
                else if (screenPos.x < -screenBounds.x)
                {
                    screenPos = new Vector3(-screenBounds.x, screenBounds.x * slope, 0f);
                }

                screenPos += screenMid;

                _exitLocationUI.arrow.transform.position = screenPos;
                _exitLocationUI.arrow.transform.rotation = Quaternion.Euler(0f, 0f, angle * Mathf.Rad2Deg);

                // Get distance of object in world, get a interpolation value, resize the arrow
                Vector3 npcPosItsMarked = _cameraMain.ScreenToWorldPoint(screenPos);
                Vector3 distance = npcPosItsMarked - transform.position;
                float sqrLen = distance.sqrMagnitude;
                // Map2 clamps and remaps: a squared distance up to 400 keeps full size 1, from 600
                // on the size is 0.25, and 500 gives 0.625.
                float scaleAmt = Map2(1f, 0.25f, 400, 600, sqrLen);
                _exitLocationUI.ScaleObject(scaleAmt);
            }
        }

        public float Map2(float from, float to, float from2, float to2, float value)
        {
            if (value <= from2)
            {
                return from;
            }
            if (value >= to2)
            {
                return to;
            }
            return (to - from) * ((value - from2) / (to2 - from2)) + from;
        }

        #endregion
    }
}
