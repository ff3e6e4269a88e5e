// Stand-in for Unity's UnityEngine.RectTransform and RectTransformUtility: a Transform with anchors, pivot and size.
// anchoredPosition is the local position measured from the anchor reference point in the parent's rect;
// rect is computed from the parent's rect, the anchors and sizeDelta. Nothing is laid out or drawn.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public enum Axis { Horizontal = 0, Vertical = 1 }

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

        public Vector3 anchoredPosition3D
        {
            get { Vector2 a = anchoredPosition; return new Vector3(a.x, a.y, localPosition.z); }
            set { anchoredPosition = new Vector2(value.x, value.y); Vector3 lp = localPosition; localPosition = new Vector3(lp.x, lp.y, value.z); }
        }

        public Vector2 anchorMin { get => _anchorMin; set { Vector2 a = anchoredPosition; _anchorMin = value; anchoredPosition = a; } }
        public Vector2 anchorMax { get => _anchorMax; set { Vector2 a = anchoredPosition; _anchorMax = value; anchoredPosition = a; } }
        public Vector2 pivot { get => _pivot; set { Vector2 a = anchoredPosition; _pivot = value; anchoredPosition = a; } }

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

        public Vector2 offsetMin
        {
            get { Vector2 a = anchoredPosition; return new Vector2(a.x - sizeDelta.x * _pivot.x, a.y - sizeDelta.y * _pivot.y); }
            set
            {
                Vector2 cur = offsetMin, a = anchoredPosition;
                float dx = value.x - cur.x, dy = value.y - cur.y;
                sizeDelta = new Vector2(sizeDelta.x - dx, sizeDelta.y - dy);
                anchoredPosition = new Vector2(a.x + dx * (1f - _pivot.x), a.y + dy * (1f - _pivot.y));
            }
        }

        public Vector2 offsetMax
        {
            get { Vector2 a = anchoredPosition; return new Vector2(a.x + sizeDelta.x * (1f - _pivot.x), a.y + sizeDelta.y * (1f - _pivot.y)); }
            set
            {
                Vector2 cur = offsetMax, a = anchoredPosition;
                float dx = value.x - cur.x, dy = value.y - cur.y;
                sizeDelta = new Vector2(sizeDelta.x + dx, sizeDelta.y + dy);
                anchoredPosition = new Vector2(a.x + dx * _pivot.x, a.y + dy * _pivot.y);
            }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            Rect pr = ParentRect;
            if (axis == Axis.Horizontal) sizeDelta = new Vector2(size - pr.width * (_anchorMax.x - _anchorMin.x), sizeDelta.y);
            else sizeDelta = new Vector2(sizeDelta.x, size - pr.height * (_anchorMax.y - _anchorMin.y));
        }

        public void GetLocalCorners(Vector3[] corners)
        {
            Rect r = rect;
            corners[0] = new Vector3(r.x, r.y, 0f);
            corners[1] = new Vector3(r.x, r.y + r.height, 0f);
            corners[2] = new Vector3(r.x + r.width, r.y + r.height, 0f);
            corners[3] = new Vector3(r.x + r.width, r.y, 0f);
        }

        public void GetWorldCorners(Vector3[] corners)
        {
            GetLocalCorners(corners);
            for (int i = 0; i < 4; i++) corners[i] = TransformPoint(corners[i]);
        }
    }
}
