// Part of the UnityEngine.Object stand-in: the deep copy behind Object.Instantiate. It copies a
// GameObject tree with its components and their field values, and points references that lead
// inside the copied tree at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Deep-copies a GameObject tree in two passes. CloneTree first creates every object, transform
    /// and empty component, and records each original-to-copy pair in a map keyed by reference.
    /// Only after that are field values copied, so a reference to any object or component inside
    /// the tree resolves to its copy, while a reference leading outside the tree stays shared.
    /// </summary>
    internal static class SceneCloner
    {
        private const int MaxDepth = 8;

        // Returns the map from each original (objects, components, copied plain values) to its copy.
        internal static Dictionary<object, object> Clone(GameObject root)
        {
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<Component> originals = new List<Component>();
            CloneTree(root, null, map, originals);
            foreach (Component src in originals)
            {
                Component dst = (Component)map[src];
                if (src is Behaviour)
                {
                    ((Behaviour)dst).m_Enabled = ((Behaviour)src).m_Enabled;
                }
                CopyFields(src, dst, src.GetType(), map, 0);
            }
            return map;
        }

        private static void CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<Component> originals)
        {
            GameObject dst = new GameObject(src.name, false);
            dst.m_ActiveSelf = src.m_ActiveSelf;
            dst.tag = src.tag;
            dst.layer = src.layer;
            Transform st = src.m_Transform;
            Transform dt = dst.m_Transform;
            dt.localPosition = st.localPosition;
            dt.localRotation = st.localRotation;
            dt.localScale = st.localScale;
            if (parent != null)
            {
                dt.m_Parent = parent;
                parent.m_Children.Add(dt);
            }
            map[src] = dst;
            map[st] = dt;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                dst.Attach(copy);
                map[c] = copy;
                originals.Add(c);
            }
            foreach (Transform child in st.m_Children)
            {
                CloneTree(child.gameObject, dt, map, originals);
            }
        }

        // Copies the instance fields declared below the engine base classes (Object, Component, Behaviour, MonoBehaviour).
        private static void CopyFields(object src, object dst, Type type, Dictionary<object, object> map, int depth)
        {
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Unlike Unity, which copies only public or [SerializeField] fields of
                    // [Serializable] types, this copies every non-readonly instance field, private
                    // ones included, and copies any plain class outside System namespaces whether
                    // or not it is marked [Serializable].
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false))
                    {
                        continue;
                    }
                    object value;
                    if (CopyValue(f.GetValue(src), map, depth, out value))
                    {
                        f.SetValue(dst, value);
                    }
                }
            }
        }

        // Decides how one value is copied; false leaves the copy's own value (delegates, dictionaries).
        private static bool CopyValue(object v, Dictionary<object, object> map, int depth, out object copy)
        {
            copy = v;
            if (v == null || v is string || v.GetType().IsValueType)
            {
                return true;
            }
            object mapped;
            if (map.TryGetValue(v, out mapped))
            {
                copy = mapped;
                return true;
            }
            if (v is Object)
            {
                return true;
            }
            if (v is Delegate)
            {
                return false;
            }
            Type type = v.GetType();
            if (depth >= MaxDepth)
            {
                return true;
            }
            if (type.IsArray)
            {
                Array src = (Array)v;
                Array dst = Array.CreateInstance(type.GetElementType(), src.Length);
                map[v] = dst;
                for (int i = 0; i < src.Length; i++)
                {
                    object e;
                    dst.SetValue(CopyValue(src.GetValue(i), map, depth + 1, out e) ? e : src.GetValue(i), i);
                }
                copy = dst;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList dst = (IList)Activator.CreateInstance(type);
                map[v] = dst;
                foreach (object item in (IList)v)
                {
                    object e;
                    dst.Add(CopyValue(item, map, depth + 1, out e) ? e : item);
                }
                copy = dst;
                return true;
            }
            if (type.Namespace != null && type.Namespace.StartsWith("System"))
            {
                return false;
            }
            // A plain class of the game or a stand-in (for example an NGUI EventDelegate): copied.
            ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            object clone = ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(type);
            map[v] = clone;
            CopyFields(v, clone, type, map, depth + 1);
            copy = clone;
            return true;
        }
    }
}
