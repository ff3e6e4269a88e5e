// Stand-in for Unity's UnityEngine.Canvas, RenderMode, CanvasGroup and CanvasRenderer: they hold what is set on them.
// CanvasGroup.interactable is honoured by Selectable.IsInteractable(). Nothing renders.
namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public Camera worldCamera;
        public int sortingOrder;
        public bool overrideSorting;
        public float scaleFactor = 1f;

        public Canvas rootCanvas
        {
            get
            {
                Canvas root = this;
                for (Transform t = transform.parent; t != null; t = t.parent)
                {
                    Canvas c = t.GetComponent<Canvas>();
                    if (c != null) root = c;
                }
                return root;
            }
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get => _alpha; set => _alpha = Mathf.Clamp01(value); }
        float _alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
        public bool ignoreParentGroups;
    }

    public class CanvasRenderer : Component
    {
        float _alpha = 1f;
        Color _color = new Color(1f, 1f, 1f, 1f);
        public bool cull;
        public void SetAlpha(float alpha) => _alpha = alpha;
        public float GetAlpha() => _alpha;
        public void SetColor(Color color) => _color = color;
        public Color GetColor() => _color;
    }
}
