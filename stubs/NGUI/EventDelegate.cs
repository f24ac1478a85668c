// Stands in for NGUI's EventDelegate: one entry of a widget's event list (UIButton.onClick,
// UIToggle.onChange, ...), either a callback or a method named on a target script, as the views
// bind them.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    public MonoBehaviour target;
    public string methodName;
    private Callback mCallback;

    public EventDelegate()
    {
    }

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
    }

    /// <summary>
    /// This returns nothing, unlike NGUI, whose Execute returns a bool.
    /// </summary>
    public void Execute()
    {
        if (mCallback != null)
        {
            mCallback();
            return;
        }
        if (target == null || string.IsNullOrEmpty(methodName))
        {
            return;
        }
        MethodInfo m = FindMethod(target.GetType(), methodName);
        if (m == null)
        {
            Debug.LogError("EventDelegate: " + target.GetType().Name + " has no method " + methodName);
            return;
        }
        ParameterInfo[] ps = m.GetParameters();
        object[] args = new object[ps.Length];
        for (int i = 0; i < ps.Length; i++)
        {
            // Each parameter gets its type's default (0, false or null), where NGUI would pass the
            // delegate's configured parameters.
            args[i] = ps[i].ParameterType.IsValueType ? Activator.CreateInstance(ps[i].ParameterType) : null;
        }
        try
        {
            m.Invoke(target, args);
        }
        catch (TargetInvocationException e)
        {
            ExceptionDispatchInfo.Capture(e.InnerException ?? e).Throw();
        }
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        foreach (EventDelegate del in list.ToArray())
        {
            if (del != null)
            {
                del.Execute();
            }
        }
    }

    // Makes callback the list's only entry.
    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        EventDelegate del = new EventDelegate(callback);
        if (list != null)
        {
            list.Clear();
            list.Add(del);
        }
        return del;
    }

    // The named method of the script or its bases, public or not; one without parameters first.
    private static MethodInfo FindMethod(Type type, string name)
    {
        MethodInfo any = null;
        for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
        {
            foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (m.Name == name)
                {
                    if (m.GetParameters().Length == 0)
                    {
                        return m;
                    }
                    any = any ?? m;
                }
            }
        }
        return any;
    }
}
