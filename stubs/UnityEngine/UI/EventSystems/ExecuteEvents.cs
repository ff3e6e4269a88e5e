// Stand-in for Unity's UnityEngine.EventSystems.ExecuteEvents: Execute<T> calls the functor on every enabled
// component of the target that implements T.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Finds the target's enabled handlers of T and calls the functor on each. Unity catches and
    /// logs an exception thrown by a handler and goes on to the next one, but this stub lets the
    /// exception propagate and skips the remaining handlers.
    /// </summary>
    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static T ValidateEventData<T>(BaseEventData data) where T : class
        {
            if (!(data is T t)) throw new System.ArgumentException("Invalid type: " + data?.GetType() + " passed to event expecting " + typeof(T));
            return t;
        }

        public static EventFunction<IPointerClickHandler> pointerClickHandler { get; } = (h, d) => h.OnPointerClick(ValidateEventData<PointerEventData>(d));
        public static EventFunction<IUpdateSelectedHandler> updateSelectedHandler { get; } = (h, d) => h.OnUpdateSelected(d);
        public static EventFunction<ISelectHandler> selectHandler { get; } = (h, d) => h.OnSelect(d);
        public static EventFunction<IDeselectHandler> deselectHandler { get; } = (h, d) => h.OnDeselect(d);
        public static EventFunction<ISubmitHandler> submitHandler { get; } = (h, d) => h.OnSubmit(d);

        static bool ShouldSend(Component c) => !(c is Behaviour b) || (b.enabled && b.gameObject.activeInHierarchy);

        static List<T> Handlers<T>(GameObject go) where T : IEventSystemHandler
        {
            var list = new List<T>();
            if (go == null || !go.activeInHierarchy) return list;
            foreach (Component c in go.GetComponents<Component>())
                if (c is T h && ShouldSend(c)) list.Add(h);
            return list;
        }

        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            List<T> handlers = Handlers<T>(target);
            foreach (T h in handlers) functor(h, eventData);
            return handlers.Count > 0;
        }
    }
}
