// Stands in for Unity's player loop, the engine part that owns the scene and calls the scripts:
// the host calls Step once per frame (Awake/OnEnable as objects come alive, Start before the first
// Update, Update, Invoke timers, coroutines, LateUpdate, the cameras' render end, end-of-frame coroutines, then destroys
// with OnDisable/OnDestroy); Reset clears the scene and the engine statics for tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        private sealed class DestroyEntry
        {
            public Object Target;
            public float Due;
        }

        private sealed class InvokeEntry
        {
            public MonoBehaviour Owner;
            public string Method;
            public float Due;
            public float Repeat;
        }

        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        private static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        private static readonly List<DestroyEntry> s_Destroys = new List<DestroyEntry>();
        private static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

        public static void Step(float deltaTime)
        {
            Time.Advance(deltaTime);
            MonoBehaviour[] behaviours = s_Behaviours.ToArray();
            foreach (MonoBehaviour b in behaviours)
            {
                if (!b.m_Started && b.m_Awoken && Runs(b))
                {
                    b.m_Started = true;
                    IEnumerator routine = Call(b, "Start") as IEnumerator;
                    if (routine != null)
                    {
                        StartCoroutine(b, routine, null);
                    }
                }
            }
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.m_Started && Runs(b))
                {
                    Call(b, "Update");
                }
            }
            RunInvokes();
            RunCoroutines(false);
            foreach (MonoBehaviour b in s_Behaviours.ToArray())
            {
                if (b.m_Started && Runs(b))
                {
                    Call(b, "LateUpdate");
                }
            }
            Camera.Render(s_Behaviours.FindAll(b => Runs(b)));
            RunCoroutines(true);
            // Destroys run last, after OnPostRender and end-of-frame coroutines; Unity finishes
            // them after the Update loop but before rendering.
            foreach (DestroyEntry d in s_Destroys.ToArray())
            {
                if (Time.time >= d.Due)
                {
                    s_Destroys.Remove(d);
                    DestroyNow(d.Target);
                }
            }
        }

        public static void Reset()
        {
            foreach (GameObject go in s_Objects)
            {
                go.m_Destroyed = true;
                foreach (Component c in go.m_Components)
                {
                    c.m_Destroyed = true;
                }
            }
            s_Objects.Clear();
            s_Behaviours.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_Destroys.Clear();
            Time.Reset();
            Resources.Clear();
            PlayerPrefs.Unload();
        }

        private static bool Runs(MonoBehaviour b)
        {
            return !b.m_Destroyed && b.m_Enabled && b.gameObject.activeInHierarchy;
        }

        // ---- lifecycle ----

        // Called when go has just become active in the hierarchy.
        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.m_Components.ToArray())
            {
                Awaken(c);
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                if (child.gameObject.m_ActiveSelf)
                {
                    Activate(child.gameObject);
                }
            }
        }

        internal static void Awaken(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null || b.m_Destroyed)
            {
                return;
            }
            if (!b.m_Awoken)
            {
                b.m_Awoken = true;
                Call(b, "Awake");
            }
            if (b.m_Enabled && !b.m_OnEnabledCalled && !b.m_Destroyed && b.gameObject.activeInHierarchy)
            {
                b.m_OnEnabledCalled = true;
                Call(b, "OnEnable");
            }
        }

        // Called when go has just stopped being active in the hierarchy.
        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null)
                {
                    Disable(b);
                    StopCoroutines(b, co => true);
                }
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                if (child.gameObject.m_ActiveSelf)
                {
                    Deactivate(child.gameObject);
                }
            }
        }

        private static void Disable(MonoBehaviour b)
        {
            if (b.m_OnEnabledCalled)
            {
                b.m_OnEnabledCalled = false;
                Call(b, "OnDisable");
            }
        }

        internal static void EnabledChanged(Behaviour behaviour)
        {
            MonoBehaviour b = behaviour as MonoBehaviour;
            if (b == null || !b.m_Awoken || b.m_Destroyed || !b.gameObject.activeInHierarchy)
            {
                return;
            }
            if (b.m_Enabled)
            {
                Awaken(b);
            }
            else
            {
                Disable(b);
            }
        }

        internal static void QueueDestroy(Object obj, float delay)
        {
            s_Destroys.Add(new DestroyEntry { Target = obj, Due = Time.time + delay });
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            Component comp = obj as Component;
            if (comp is Transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + comp.name + "'.");
                return;
            }
            if (go != null)
            {
                Transform parent = go.m_Transform.m_Parent;
                DestroyTree(go);
                if (parent != null)
                {
                    RemoveRef(parent.m_Children, go.m_Transform);
                    go.m_Transform.m_Parent = null;
                }
            }
            else if (comp != null)
            {
                DestroyComponent(comp);
                RemoveRef(comp.gameObject.m_Components, comp);
            }
            else
            {
                obj.m_Destroyed = true;
            }
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                DestroyTree(child.gameObject);
            }
            foreach (Component c in go.m_Components.ToArray())
            {
                DestroyComponent(c);
            }
            go.m_Destroyed = true;
            RemoveRef(s_Objects, go);
        }

        private static void DestroyComponent(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && !b.m_Destroyed)
            {
                Disable(b);
                StopCoroutines(b, co => true);
                s_Invokes.RemoveAll(e => e.Owner == b);
                if (b.m_Awoken)
                {
                    Call(b, "OnDestroy");
                }
                RemoveRef(s_Behaviours, b);
            }
            c.m_Destroyed = true;
        }

        // Removes item itself: a destroyed object compares equal to null and to other destroyed ones.
        internal static void RemoveRef<T>(List<T> list, T item) where T : class
        {
            int i = list.FindIndex(x => ReferenceEquals(x, item));
            if (i >= 0)
            {
                list.RemoveAt(i);
            }
        }

        // ---- calls by name ----

        // The method named name on the script (public or not, declared on it or a base script)
        // that takes no argument or one argument that fits value.
        internal static MethodInfo FindMethod(Type type, string name, object value)
        {
            MethodInfo parameterless = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name)
                    {
                        continue;
                    }
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
                    {
                        return m;
                    }
                    if (ps.Length == 0 && parameterless == null)
                    {
                        parameterless = m;
                    }
                }
            }
            return parameterless;
        }

        // Calls a lifecycle or Invoke method without arguments; returns what it returned.
        internal static object Call(Component target, string name)
        {
            MethodInfo m;
            Type type = target.GetType();
            if (!s_Methods.TryGetValue((type, name), out m))
            {
                m = FindMethod(type, name, null);
                if (m != null && m.GetParameters().Length != 0)
                {
                    m = null;
                }
                s_Methods[(type, name)] = m;
            }
            return m == null ? null : Run(target, m, null);
        }

        internal static bool CallMessage(Component target, string name, object value)
        {
            MethodInfo m = FindMethod(target.GetType(), name, value);
            if (m == null)
            {
                return false;
            }
            Run(target, m, m.GetParameters().Length == 0 ? null : new object[] { value });
            return true;
        }

        private static object Run(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            s_Invokes.Add(new InvokeEntry { Owner = owner, Method = method, Due = Time.time + delay, Repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            s_Invokes.RemoveAll(e => e.Owner == owner && (method == null || e.Method == method));
        }

        private static void RunInvokes()
        {
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                if (!s_Invokes.Contains(e) || Time.time < e.Due)
                {
                    continue;
                }
                if (e.Repeat > 0f)
                {
                    e.Due += e.Repeat;
                }
                else
                {
                    s_Invokes.Remove(e);
                }
                if (e.Owner.m_Destroyed)
                {
                    s_Invokes.Remove(e);
                }
                else if (!CallMessage(e.Owner, e.Method, null))
                {
                    // A method taking one reference-type argument is preferred and called with
                    // null; Unity's Invoke calls only parameterless methods.
                    Debug.LogError("Trying to Invoke method: " + e.Owner.GetType().Name + "." + e.Method + " couldn't be called.");
                }
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null)
            {
                return null;
            }
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(owner, routine, name);
            s_Coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Owner == (object)owner && match(co))
                {
                    co.m_Done = true;
                    s_Coroutines.Remove(co);
                }
            }
        }

        // Runs the coroutine up to its next yield; a yielded IEnumerator runs nested in it.
        private static void Advance(Coroutine co)
        {
            while (true)
            {
                IEnumerator top = co.m_Stack.Peek();
                bool more = false;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.m_Done = true;
                }
                if (co.m_Done)
                {
                    s_Coroutines.Remove(co);
                    return;
                }
                if (!more)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0)
                    {
                        co.m_Done = true;
                        s_Coroutines.Remove(co);
                        return;
                    }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    co.m_Stack.Push(nested);
                    continue;
                }
                co.m_Wait = y;
                co.m_YieldFrame = Time.frameCount;
                WaitForSeconds w = y as WaitForSeconds;
                co.m_ResumeTime = w == null ? 0f : Time.time + w.m_Seconds;
                return;
            }
        }

        private static bool IsReady(Coroutine co, bool endOfFrame)
        {
            object w = co.m_Wait;
            if (w is WaitForEndOfFrame)
            {
                return endOfFrame;
            }
            if (endOfFrame || co.m_YieldFrame == Time.frameCount)
            {
                return false;
            }
            if (w is WaitForSeconds)
            {
                return Time.time >= co.m_ResumeTime;
            }
            if (w is WWW)
            {
                return ((WWW)w).isDone;
            }
            if (w is Coroutine)
            {
                return ((Coroutine)w).m_Done;
            }
            if (w is AsyncOperation)
            {
                return ((AsyncOperation)w).isDone;
            }
            return true;
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (!co.m_Done && IsReady(co, endOfFrame))
                {
                    Advance(co);
                }
            }
        }
    }
}
