/*
 * Builds scene objects and components in code and reads or writes their members by name through
 * reflection. Go and Ui make objects, with an optional parent; Add fetches or creates a component,
 * then hands each name-value pair to Set. Set and Get walk from the runtime type up through its
 * base types, so private members declared on a base class are reachable. They throw
 * MissingMemberException when no type in the chain declares the name.
 */
using System;
using System.Reflection;
using UnityEngine;

namespace Example
{
    // Plain builders for scenes and prefabs: objects, components and the inspector fields the scripts read.
    public static class B
    {
        const BindingFlags Flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        public static GameObject Go(string name, Transform parent = null, Vector3 position = default)
        {
            var go = new GameObject(name);
            // With worldPositionStays false, the position below is relative to the parent; without
            // a parent it is the world position.
            if (parent != null) go.transform.SetParent(parent, false);
            go.transform.localPosition = position;
            return go;
        }

        public static GameObject Ui(string name, Transform parent = null)
        {
            var go = new GameObject(name, typeof(RectTransform));
            if (parent != null) go.transform.SetParent(parent, false);
            return go;
        }

        // Adds T and sets its inspector fields: Add<Foo>(go, "_speed", 2f, "target", t)
        public static T Add<T>(GameObject go, params object[] fields) where T : Component
        {
            var c = go.GetComponent<T>() ?? go.AddComponent<T>();
            // Arguments come in name, value pairs, and an unpaired trailing name is ignored, so
            // five arguments set two members.
            for (int i = 0; i + 1 < fields.Length; i += 2) Set(c, (string)fields[i], fields[i + 1]);
            return c;
        }

        // Sets a field or property by name, private ones of base classes included.
        public static void Set(object target, string name, object value)
        {
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(name, Flags | BindingFlags.DeclaredOnly);
                if (f != null) { f.SetValue(target, value); return; }
                var p = t.GetProperty(name, Flags | BindingFlags.DeclaredOnly);
                // A read-only property is passed over, and the search goes on to the base type.
                if (p != null && p.CanWrite) { p.SetValue(target, value); return; }
            }
            throw new MissingMemberException(target.GetType().Name, name);
        }

        public static object Get(object target, string name)
        {
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(name, Flags | BindingFlags.DeclaredOnly);
                if (f != null) return f.GetValue(target);
                var p = t.GetProperty(name, Flags | BindingFlags.DeclaredOnly);
                if (p != null) return p.GetValue(target);
            }
            throw new MissingMemberException(target.GetType().Name, name);
        }
    }
}
