// Stand-in for Unity's UnityEngine.EventSystems.EventSystem, UIBehaviour, BaseInputModule and StandaloneInputModule.
// EventSystem.current is the most recently enabled one; it keeps the selected object and sends
// OnDeselect/OnSelect when the selection changes. Each frame the current system runs its first active input module.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }
        public virtual bool IsActive() => enabled && gameObject.activeInHierarchy;
    }

    public class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> s_Systems = new List<EventSystem>();
        static EventSystem() { Engine.Resetting += () => s_Systems.Clear(); }

        public static EventSystem current
        {
            get => s_Systems.Count > 0 ? s_Systems[0] : null;
            set { if (value == null) return; s_Systems.Remove(value); s_Systems.Insert(0, value); }
        }

        GameObject m_Selected;
        bool m_Selecting;

        public GameObject currentSelectedGameObject => m_Selected;
        public bool alreadySelecting => m_Selecting;

        protected override void OnEnable() { base.OnEnable(); s_Systems.Remove(this); s_Systems.Insert(0, this); }
        protected override void OnDisable()
        {
            s_Systems.Remove(this);
            base.OnDisable();
        }

        public void SetSelectedGameObject(GameObject selected) => SetSelectedGameObject(selected, new BaseEventData(this));

        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            if (m_Selecting) { Debug.LogError("Attempting to select " + selected + " while already selecting an object."); return; }
            if (selected == m_Selected) return;
            m_Selecting = true;
            try
            {
                ExecuteEvents.Execute(m_Selected, pointer, ExecuteEvents.deselectHandler);
                m_Selected = selected;
                ExecuteEvents.Execute(m_Selected, pointer, ExecuteEvents.selectHandler);
            }
            finally { m_Selecting = false; }
        }

        protected virtual void Update()
        {
            if (current != this) return;
            foreach (BaseInputModule m in GetComponents<BaseInputModule>())
                if (m.IsActive()) { m.Process(); return; }
        }
    }

    public abstract class BaseInputModule : UIBehaviour
    {
        protected EventSystem eventSystem => GetComponent<EventSystem>();
        public abstract void Process();

        protected virtual BaseEventData GetBaseEventData() => new BaseEventData(eventSystem);
    }

    // Reads no input of its own (the game drives the UI through Rewired's module); it only sends
    // OnUpdateSelected to the selected object.
    public class StandaloneInputModule : BaseInputModule
    {
        public override void Process()
        {
            EventSystem es = eventSystem;
            if (es != null && es.currentSelectedGameObject != null)
                ExecuteEvents.Execute(es.currentSelectedGameObject, GetBaseEventData(), ExecuteEvents.updateSelectedHandler);
        }
    }
}
