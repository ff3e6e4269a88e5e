// Stand-in for Unity's UnityEngine.Object, GameObject, Component, Behaviour and ScriptableObject: object registry, null semantics, components, tags, active state, Instantiate/Destroy.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
    public enum PrimitiveType { Sphere = 0, Capsule = 1, Cylinder = 2, Cube = 3, Plane = 4, Quad = 5 }

    public class Object
    {
        static int nextId = 1;
        int m_Id = nextId++;
        string m_Name = "";
        internal bool m_Destroyed;

        public virtual string name { get => m_Name; set => m_Name = value; }
        public int GetInstanceID() => m_Id;
        internal void NewId() { m_Id = nextId++; }
        public override string ToString() => IsNull(this) ? "null" : name + " (" + GetType().FullName + ")";
        public override bool Equals(object other) => other is Object o ? this == o : (other == null && IsNull(this));
        public override int GetHashCode() => m_Id;

        internal static bool IsNull(Object o) => (object)o == null || o.m_Destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        public static Object Instantiate(Object original) => Cloner.Clone(original, null, false, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Clone(original, null, true, position, rotation);
        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, false, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Cloner.Clone(original, null, true, position, rotation);

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            if (obj is Transform) { Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead."); return; }
            Lifecycle.ScheduleDestroy(obj, t);
        }
        [Obsolete] public static void DestroyObject(Object obj) => Destroy(obj, 0f);
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (IsNull(go)) return;
            go = go.transform.root.gameObject;
            go.m_SceneHandle = SceneManager.DontDestroyHandle;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T), false);
        public static Object FindObjectOfType(Type type) => FindObjectOfType(type, false);
        public static Object FindObjectOfType(Type type, bool includeInactive) => Lifecycle.FindObjects(type, includeInactive).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => Lifecycle.FindObjects(typeof(T), false).Cast<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool m_Asset;
        internal bool m_Deferred;
        internal int m_SceneHandle;
        string m_Tag = "Untagged";
        int m_Layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            m_SceneHandle = SceneManager.CurrentCreateHandle;
            var tt = components?.FirstOrDefault(t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
            m_Transform = (Transform)Activator.CreateInstance(tt, true);
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            Lifecycle.Register(this);
            if (components != null)
                foreach (var t in components)
                    if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy
        {
            get
            {
                for (var t = m_Transform; t != null; t = t.m_Parent)
                    if (!t.m_GameObject.m_ActiveSelf) return false;
                return !m_Destroyed;
            }
        }
        internal bool IsLive => !m_Destroyed && !IsAssetOrDeferred && activeInHierarchy;
        internal bool IsAssetOrDeferred { get { for (var t = m_Transform; t != null; t = t.m_Parent) if (t.m_GameObject.m_Asset || t.m_GameObject.m_Deferred) return true; return false; } }
        internal bool IsAsset { get { for (var t = m_Transform; t != null; t = t.m_Parent) if (t.m_GameObject.m_Asset) return true; return false; } }
        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            Lifecycle.RefreshTree(this);
        }
        /// <summary>
        /// Any string is accepted as a tag in this stub, unlike Unity, which throws when the tag is
        /// not defined in the project's tag list.
        /// </summary>
        public string tag { get => m_Tag; set => m_Tag = value ?? "Untagged"; }
        /// <summary>
        /// Any int is stored as the layer here, unlike Unity, which rejects a layer outside the
        /// range 0 to 31 with an error.
        /// </summary>
        public int layer { get => m_Layer; set => m_Layer = value; }
        /// <summary>
        /// This is a plain string comparison, so an undefined tag just gives false here, whereas
        /// Unity logs an error for a tag that is not defined.
        /// </summary>
        public bool CompareTag(string t) => m_Tag == t;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        /// <summary>
        /// There is no DisallowMultipleComponent check in this stub, so a second component of a
        /// type marked with it is still added, unlike Unity, which refuses the add and returns
        /// null.
        /// </summary>
        public Component AddComponent(Type type)
        {
            if (type == null || type.IsAbstract || !typeof(Component).IsAssignableFrom(type)) { Debug.LogError("AddComponent: invalid type " + type); return null; }
            if (typeof(Transform).IsAssignableFrom(type)) return ReplaceTransform(type);
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                {
                    var req = rc.m_Type0;
                    if (req != null && !req.IsAbstract && !req.IsInterface && GetComponent(req) == null && req != type) AddComponent(req);
                }
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            Lifecycle.Added(c);
            return c;
        }
        Transform ReplaceTransform(Type type)
        {
            if (m_Transform.GetType() == type || type.IsInstanceOfType(m_Transform)) return m_Transform;
            var old = m_Transform;
            var nt = (Transform)Activator.CreateInstance(type, true);
            nt.m_GameObject = this;
            nt.CopyFrom(old);
            m_Transform = nt;
            m_Components[0] = nt;
            return nt;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type)
        {
            foreach (var c in m_Components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>() => m_Components.OfType<T>().ToArray();

        internal IEnumerable<GameObject> SelfAndDescendants(bool includeInactive)
        {
            if (!includeInactive && !m_ActiveSelf) yield break;
            yield return this;
            foreach (var ch in m_Transform.m_Children.ToArray())
                foreach (var g in ch.m_GameObject.SelfAndDescendants(includeInactive)) yield return g;
        }
        internal IEnumerable<Component> InChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return Enumerable.Empty<Component>();
            return SelfAndDescendants(includeInactive).SelectMany(g => g.m_Components).Where(type.IsInstanceOfType);
        }
        internal IEnumerable<Component> InParent(Type type, bool includeInactive)
        {
            for (var t = m_Transform; t != null; t = t.m_Parent)
                if (includeInactive || t.m_GameObject.activeInHierarchy)
                    foreach (var c in t.m_GameObject.m_Components) if (type.IsInstanceOfType(c)) yield return c;
        }
        public T GetComponentInChildren<T>() => (T)(object)InChildren(typeof(T), false).FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => InChildren(typeof(T), false).Cast<T>().ToArray();
        public T GetComponentInParent<T>() => (T)(object)InParent(typeof(T), false).FirstOrDefault();

        public void SendMessage(string methodName, object value, SendMessageOptions options) => Messages.Send(this, methodName, value, true, options);

        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            string first = name.TrimStart('/'), rest = null;
            int slash = first.IndexOf('/');
            if (slash >= 0) { rest = first.Substring(slash + 1); first = first.Substring(0, slash); }
            foreach (var g in Lifecycle.LiveObjects())
            {
                if (g.name != first) continue;
                if (rest == null) return g;
                if (g.transform.parent != null) continue;
                var t = g.transform.Find(rest);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            var go = new GameObject(type.ToString());
            // The mesh filter, renderer and collider classes are looked up by name in this
            // assembly, and any that are missing or abstract are skipped, unlike Unity, which
            // always gives a primitive all three components.
            string col = type == PrimitiveType.Sphere ? "SphereCollider" : type == PrimitiveType.Capsule || type == PrimitiveType.Cylinder ? "CapsuleCollider" : type == PrimitiveType.Plane || type == PrimitiveType.Quad ? "MeshCollider" : "BoxCollider";
            foreach (var n in new[] { "MeshFilter", "MeshRenderer", col })
            {
                var t = typeof(GameObject).Assembly.GetType("UnityEngine." + n);
                if (t != null && !t.IsAbstract) go.AddComponent(t);
            }
            return go;
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal bool m_Awoken, m_EnabledState, m_Deferred;

        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject?.m_Transform;
        public override string name { get => m_GameObject?.name; set { if (m_GameObject != null) m_GameObject.name = value; } }
        public string tag { get => m_GameObject.tag; set => m_GameObject.tag = value; }
        public bool CompareTag(string t) => m_GameObject.CompareTag(t);

        // hooks for other stand-ins (physics, navmesh, animator...): called as the component becomes live / enabled / disabled / destroyed
        internal virtual bool IsEnabledFlag => true;
        internal virtual void CoreAwake() { }
        internal virtual void CoreEnable() { }
        internal virtual void CoreDisable() { }
        internal virtual void CoreDestroy() { }
        internal void RefreshLifecycle() => Lifecycle.Refresh(this);

        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public Component GetComponent(Type type) => m_GameObject.GetComponent(type);
        public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>();
        public T GetComponentInParent<T>() => m_GameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        bool m_Enabled = true;
        public bool enabled
        {
            get => m_Enabled;
            set { if (m_Enabled == value) return; m_Enabled = value; Lifecycle.Refresh(this); }
        }
        internal override bool IsEnabledFlag => m_Enabled;
    }

    public class ScriptableObject : Object
    {
        public ScriptableObject() { }
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = "";
            Messages.Call(so, "Awake");
            Messages.Call(so, "OnEnable");
            return so;
        }
    }
}
