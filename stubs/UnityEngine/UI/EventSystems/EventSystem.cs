// Stand-in for Unity's UnityEngine.EventSystems.EventSystem, UIBehaviour, BaseInputModule, StandaloneInputModule
// and BaseRaycaster. EventSystem.current is the most recently enabled one; it keeps the selected object and sends
// OnDeselect/OnSelect when the selection changes. Each frame the current system runs its first active input module.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }
        public virtual bool IsActive() => enabled && gameObject.activeInHierarchy;
        public bool IsDestroyed() => this == null;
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

        public GameObject firstSelectedGameObject;
        public bool sendNavigationEvents = true;
        public int pixelDragThreshold = 10;
        GameObject m_Selected;
        bool m_Selecting, m_FirstApplied;
        BaseInputModule m_Module;

        public GameObject currentSelectedGameObject => m_Selected;
        public bool alreadySelecting => m_Selecting;
        public BaseInputModule currentInputModule => m_Module;
        public bool isFocused => true;

        protected override void OnEnable() { base.OnEnable(); s_Systems.Remove(this); s_Systems.Insert(0, this); }
        protected override void OnDisable()
        {
            if (m_Module != null) { m_Module.DeactivateModule(); m_Module = null; }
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

        public bool IsPointerOverGameObject() => false;
        public bool IsPointerOverGameObject(int pointerId) => false;

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            foreach (BaseRaycaster r in BaseRaycaster.s_Raycasters.ToArray())
                if (r != null && r.IsActive()) r.Raycast(eventData, raycastResults);
        }

        protected virtual void Update()
        {
            if (current != this) return;
            BaseInputModule[] modules = GetComponents<BaseInputModule>();
            foreach (BaseInputModule m in modules) if (m.IsActive()) m.UpdateModule();
            BaseInputModule next = null;
            foreach (BaseInputModule m in modules)
                if (m.IsActive() && m.IsModuleSupported() && m.ShouldActivateModule()) { next = m; break; }
            if (next != m_Module)
            {
                if (m_Module != null) m_Module.DeactivateModule();
                m_Module = next;
                if (next != null) next.ActivateModule();
            }
            if (!m_FirstApplied)
            {
                m_FirstApplied = true;
                if (m_Selected == null && firstSelectedGameObject != null) SetSelectedGameObject(firstSelectedGameObject);
            }
            if (m_Module != null) m_Module.Process();
        }
    }

    public abstract class BaseInputModule : UIBehaviour
    {
        protected EventSystem eventSystem => GetComponent<EventSystem>();
        public abstract void Process();
        public virtual void UpdateModule() { }
        public virtual bool IsModuleSupported() => true;
        public virtual bool ShouldActivateModule() => IsActive();
        public virtual void ActivateModule() { }
        public virtual void DeactivateModule() { }
        public virtual bool IsPointerOverGameObject(int pointerId) => false;

        protected virtual BaseEventData GetBaseEventData() => new BaseEventData(eventSystem);

        protected virtual AxisEventData GetAxisEventData(float x, float y, float moveDeadZone)
        {
            var data = new AxisEventData(eventSystem) { moveVector = new Vector2(x, y) };
            data.moveDir = DetermineMoveDirection(x, y, moveDeadZone);
            return data;
        }

        protected static MoveDirection DetermineMoveDirection(float x, float y) => DetermineMoveDirection(x, y, 0.6f);
        protected static MoveDirection DetermineMoveDirection(float x, float y, float deadZone)
        {
            if (x * x + y * y < deadZone * deadZone) return MoveDirection.None;
            if (Mathf.Abs(x) > Mathf.Abs(y)) return x > 0 ? MoveDirection.Right : MoveDirection.Left;
            return y > 0 ? MoveDirection.Up : MoveDirection.Down;
        }
    }

    // Reads no input of its own (the game drives the UI through Rewired's module); it only sends
    // OnUpdateSelected to the selected object and applies firstSelectedGameObject when activated.
    public class StandaloneInputModule : BaseInputModule
    {
        public string horizontalAxis = "Horizontal", verticalAxis = "Vertical", submitButton = "Submit", cancelButton = "Cancel";
        public float inputActionsPerSecond = 10f, repeatDelay = 0.5f;
        public bool forceModuleActive;

        public override void ActivateModule()
        {
            EventSystem es = eventSystem;
            if (es == null) return;
            GameObject toSelect = es.currentSelectedGameObject;
            if (toSelect == null) toSelect = es.firstSelectedGameObject;
            es.SetSelectedGameObject(toSelect, GetBaseEventData());
        }

        public override void Process()
        {
            EventSystem es = eventSystem;
            if (es != null && es.currentSelectedGameObject != null)
                ExecuteEvents.Execute(es.currentSelectedGameObject, GetBaseEventData(), ExecuteEvents.updateSelectedHandler);
        }
    }

    public abstract class BaseRaycaster : UIBehaviour
    {
        internal static readonly List<BaseRaycaster> s_Raycasters = new List<BaseRaycaster>();
        static BaseRaycaster() { Engine.Resetting += () => s_Raycasters.Clear(); }
        public virtual Camera eventCamera => null;
        public abstract void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList);
        protected override void OnEnable() { base.OnEnable(); s_Raycasters.Add(this); }
        protected override void OnDisable() { s_Raycasters.Remove(this); base.OnDisable(); }
    }
}
