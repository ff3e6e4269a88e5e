// Stand-in for Unity's UnityEngine.Canvas and CanvasGroup: they hold what is set on them.
// CanvasGroup.interactable is honoured by Selectable.IsInteractable(). Nothing renders.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get => _alpha; set => _alpha = Mathf.Clamp01(value); }
        float _alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }
}
