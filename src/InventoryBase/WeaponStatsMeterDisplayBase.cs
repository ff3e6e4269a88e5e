/*
 * Draws a horizontal meter of Points cells under _RectTransform and fills it one cell at a time up
 * to a stat value. Start builds the cells once, spaced evenly across this object's width, then
 * blanks them. UpdateValueSlow sets the label and value, blanks the cells again and restarts a
 * coroutine that turns cells opaque step by step over _fillTime while counting the number text
 * upward.
 */
using System.Collections;
using System.Collections.Generic;
using BitStrap;
using UnityEngine;
using UnityEngine.UI;

namespace InventoryBase
{
    public class WeaponStatsMeterDisplayBase : MonoBehaviour
    {
        [SerializeField] private int _value;

        public int Points;

        public GameObject pointPrefab;
        public Transform StartPoint;
        public float SpaceBetween;
        public RectTransform _RectTransform;
        public Text _nameText;
        public Text _valueText;
        [SerializeField] private float _fillTime = 1f;
        private List<GameObject> _pointsObjects = new List<GameObject>();

        public int Value
        {
            // Reads are capped at Points, so the fill never indexes past the cells built in Start;
            // for example, _value 12 with Points 10 reads as 10.
            get => Mathf.Min(_value, Points);

            set => _value = value;
        }

        void Start()
        {
            InstantiateMeter(Points);
            ClearPoints();
        }

        [Button]
        public void UpdatePointsNew(int points)
        {
            for (var i = 0; i < points; i++)
            {
                _pointsObjects[i].GetComponent<Image>().color = new Color(0f, 0f, 0f, 1f);
            }
        }

        private void ClearPoints()
        {
            foreach (var point in _pointsObjects)
            {
                point.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
            }
        }

        private void InstantiateMeter(int value)
        {
            float rectWidth = Mathf.Abs(GetComponent<RectTransform>().rect.width);
            // The cells share the width left after Points + 1 gaps; for example, width 200,
            // SpaceBetween 4 and Points 10 give (200 - 44) / 10 = 15.6 per cell.
            float cellWidth = (Mathf.Abs(rectWidth) - SpaceBetween * (Points + 1)) / Points;

            float rectHeight = Mathf.Abs(GetComponent<RectTransform>().rect.height) - SpaceBetween * 2;

            // Cells are placed by their centres: the first sits half a cell plus one gap right of
            // StartPoint, and each later one a cell plus a gap further on.
            float cellX = StartPoint.transform.localPosition.x + cellWidth / 2f;
            cellX += SpaceBetween;

            for (var i = 0; i < value; i++)
            {
                var cell = Instantiate(pointPrefab.gameObject, Vector3.zero, Quaternion.Euler(0, 0, 0));
                var cellRect = cell.GetComponent<RectTransform>();
                _pointsObjects.Add(cell);
                var darkness = i * 0.01f + 0.2f;
                cell.GetComponent<Image>().color = new Color(0f, 0f, 0f, darkness);
                cellRect.sizeDelta = new Vector2(cellWidth, rectHeight);
                cell.transform.SetParent(_RectTransform, false);
                cellRect.localPosition =
                    new Vector2(cellX, StartPoint.localPosition.y);
                cellX = cellX + cellWidth + SpaceBetween;
            }
        }

        public void UpdateValueSlow(int value, string name)
        {
            // Starting and stopping by string name is what lets StopCoroutine cancel a fill still
            // running from an earlier call.
            StopCoroutine("UpdadeMeter");
            _nameText.text = name;
            Value = value;
            ClearPoints();
            StartCoroutine("UpdadeMeter");
        }

        IEnumerator UpdadeMeter()
        {
            int points = 0;
            // The loop runs Value + 1 steps showing 0 through Value; for example, Value 5 with
            // _fillTime 1 holds each step for 0.2 s.
            var holdTime = _fillTime / Value;
            for (var i = 0; i <= Value; i++)
            {
                _valueText.text = points + string.Empty;
                UpdatePointsNew(points);
                points++;
                yield return new WaitForRealSeconds(holdTime);
            }
        }
    }
}
