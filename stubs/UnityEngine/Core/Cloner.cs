// Stand-in for Unity's Object.Instantiate: clones a GameObject with children and components, copies fields by reflection and re-points references inside the clone.
#pragma warning disable SYSLIB0050
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();
        static readonly Assembly s_Stubs = typeof(Object).Assembly;

        internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject go) return CloneGameObject(go, parent, worldStays, pos, rot, out _);
            if (original is Component comp)
            {
                CloneGameObject(comp.gameObject, parent, worldStays, pos, rot, out var map);
                return (Object)map[comp];
            }
            Object clone;
            if (original is ScriptableObject)
            {
                clone = (Object)Create(original.GetType());
                var map = new Dictionary<object, object> { [original] = clone };
                CopyFields(original, clone, map, 0);
                Messages.Call(clone, "Awake");
                Messages.Call(clone, "OnEnable");
            }
            else
            {
                // Other objects get a shallow MemberwiseClone with a new ID, so their reference
                // fields stay shared with the original; Unity's Instantiate makes a full copy of
                // the object.
                clone = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                clone.NewId();
            }
            clone.name = original.name + "(Clone)";
            return clone;
        }

        static GameObject CloneGameObject(GameObject src, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot, out Dictionary<object, object> map)
        {
            map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            Lifecycle.BeginDefer();
            GameObject root;
            try
            {
                root = CreateTree(src, map);
                root.name = src.name + "(Clone)";
                foreach (var kv in map.ToList())
                    if (kv.Key is Component oc && !(kv.Key is Transform && kv.Key.GetType() == typeof(Transform)))
                        CopyFields(oc, kv.Value, map, 0);
                var rt = root.transform; var st = src.transform;
                if (pos.HasValue)
                {
                    if (parent != null) rt.SetParent(parent, false);
                    rt.position = pos.Value; rt.rotation = rot ?? Quaternion.identity;
                }
                else if (parent != null)
                {
                    rt.SetParent(parent, false);
                    if (worldStays) { rt.position = st.position; rt.rotation = st.rotation; }
                }
                else if (worldStays || st.parent != null) { rt.position = st.position; rt.rotation = st.rotation; }
            }
            finally { Lifecycle.EndDefer(); }
            return root;
        }

        static GameObject CreateTree(GameObject src, Dictionary<object, object> map)
        {
            var types = new Type[] { src.transform.GetType() };
            var dst = new GameObject(src.name, types);
            dst.m_ActiveSelf = src.m_ActiveSelf;
            dst.tag = src.tag; dst.layer = src.layer;
            map[src] = dst;
            var st = src.transform; var dt = dst.transform;
            map[st] = dt;
            dt.localPosition = st.localPosition; dt.localRotation = st.localRotation; dt.localScale = st.localScale;
            foreach (var c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var nc = (Component)Create(c.GetType());
                nc.m_GameObject = dst;
                dst.m_Components.Add(nc);
                map[c] = nc;
                Lifecycle.Added(nc);
            }
            foreach (var ch in st.m_Children)
            {
                var cc = CreateTree(ch.gameObject, map);
                cc.transform.m_Parent = dt;
                dt.m_Children.Add(cc.transform);
            }
            return dst;
        }

        static object Create(Type t)
        {
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
        }

        static FieldInfo[] FieldsOf(Type type)
        {
            if (s_Fields.TryGetValue(type, out var f)) return f;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Transform) || t == typeof(Component) || t == typeof(Object) || t == typeof(ScriptableObject) || t == typeof(GameObject)) break;
                bool stub = t.Assembly == s_Stubs;
                foreach (var fi in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (fi.IsInitOnly && !stub) continue;
                    if (!stub && !IsSerialized(fi)) continue;
                    list.Add(fi);
                }
            }
            if (typeof(Behaviour).IsAssignableFrom(type)) list.Add(typeof(Behaviour).GetField("m_Enabled", BindingFlags.Instance | BindingFlags.NonPublic));
            return s_Fields[type] = list.ToArray();
        }

        static bool IsSerialized(FieldInfo fi)
        {
            if ((fi.Attributes & FieldAttributes.NotSerialized) != 0) return false;
            if (!fi.IsPublic && fi.GetCustomAttribute<SerializeField>() == null) return false;
            return SerializableType(fi.FieldType);
        }
        static bool SerializableType(Type t)
        {
            if (t.IsValueType || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && SerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SerializableType(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface) return false;
            return t.IsClass && (t.Attributes & TypeAttributes.Serializable) != 0;
        }

        // A lambda on a prefab's event stands for a persistent call: the clone's copy holds the captured references re-pointed.
        static void Closure(object target, Dictionary<object, object> map, int depth)
        {
            if (target == null || map.ContainsKey(target) || !target.GetType().IsDefined(typeof(CompilerGeneratedAttribute), false)) return;
            var copy = Create(target.GetType());
            map[target] = copy;
            foreach (var fi in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                var fv = fi.GetValue(target);
                Closure(fv, map, depth);
                fi.SetValue(copy, fv is Object || fv is Delegate ? CopyValue(fv, map, depth + 1) : fv != null && map.TryGetValue(fv, out var m) ? m : fv);
            }
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
        {
            foreach (var fi in FieldsOf(src.GetType()))
                fi.SetValue(dst, CopyValue(fi.GetValue(src), map, depth));
        }

        static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType) return v;
            if (map.TryGetValue(v, out var done)) return done;
            // Past depth ten the original reference is kept in the clone, where Unity's serializer
            // stops descending at its depth limit.
            if (depth > 10) return v;
            if (v is Array arr)
            {
                var na = Array.CreateInstance(t.GetElementType(), arr.Length);
                map[v] = na;
                for (int i = 0; i < arr.Length; i++) na.SetValue(CopyValue(arr.GetValue(i), map, depth + 1), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                map[v] = nl;
                foreach (var e in (IList)v) nl.Add(CopyValue(e, map, depth + 1));
                return nl;
            }
            if (v is Delegate d)
            {
                Delegate res = null;
                foreach (var part in d.GetInvocationList())
                {
                    var np = part;
                    Closure(part.Target, map, depth);
                    if (part.Target != null && map.TryGetValue(part.Target, out var nt) && !part.Method.IsStatic)
                        try { np = Delegate.CreateDelegate(part.GetType(), nt, part.Method); } catch { }
                    res = Delegate.Combine(res, np);
                }
                return res;
            }
            // A Dictionary, HashSet or other generic collection reaching here gets a shallow copy
            // of its entries through its copy constructor; Unity does not serialize these types,
            // so its clone keeps only what the field initializer built.
            if (t.IsGenericType && t.Namespace == "System.Collections.Generic")
            {
                try { var nc = Activator.CreateInstance(t, v); map[v] = nc; return nc; } catch { return v; }
            }
            // A nested [Serializable] object has every instance field copied, private and
            // NonSerialized ones included, where Unity copies only the fields its serializer
            // keeps.
            if (t.IsClass && (t.Attributes & TypeAttributes.Serializable) != 0 && !typeof(IDictionary).IsAssignableFrom(t))
            {
                var nv = Create(t);
                map[v] = nv;
                var fields = new List<FieldInfo>();
                for (var bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
                    fields.AddRange(bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
                foreach (var fi in fields) fi.SetValue(nv, CopyValue(fi.GetValue(v), map, depth + 1));
                return nv;
            }
            return v;
        }
    }
}
