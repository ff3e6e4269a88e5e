// Stand-in for Unity's UnityEngine.RectTransform: a Transform with anchors, pivot and size.
// anchoredPosition is the local position measured from the anchor reference point in the parent's rect;
// rect is computed from the parent's rect, the anchors and sizeDelta. Nothing is laid out or drawn.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        Vector2 _anchorMin = new Vector2(0.5f, 0.5f), _anchorMax = new Vector2(0.5f, 0.5f);
        Vector2 _pivot = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100f, 100f);

        Rect ParentRect => parent is RectTransform p ? p.rect : new Rect(0f, 0f, 0f, 0f);

        Vector2 AnchorReference()
        {
            Rect pr = ParentRect;
            float ax = _anchorMin.x + (_anchorMax.x - _anchorMin.x) * _pivot.x;
            float ay = _anchorMin.y + (_anchorMax.y - _anchorMin.y) * _pivot.y;
            return new Vector2(pr.x + pr.width * ax, pr.y + pr.height * ay);
        }

        public Vector2 anchoredPosition
        {
            get { Vector3 lp = localPosition; Vector2 r = AnchorReference(); return new Vector2(lp.x - r.x, lp.y - r.y); }
            set { Vector2 r = AnchorReference(); localPosition = new Vector3(value.x + r.x, value.y + r.y, localPosition.z); }
        }

        public Rect rect
        {
            get
            {
                Rect pr = ParentRect;
                float w = pr.width * (_anchorMax.x - _anchorMin.x) + sizeDelta.x;
                float h = pr.height * (_anchorMax.y - _anchorMin.y) + sizeDelta.y;
                return new Rect(-_pivot.x * w, -_pivot.y * h, w, h);
            }
        }
    }
}
