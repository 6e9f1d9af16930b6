// Stand-in for NGUI's EventDelegate: a target component and method name, called with stored parameters.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    [Serializable]
    public class Parameter
    {
        public object value;
        public Type expectedType = typeof(object);
    }

    MonoBehaviour mTarget;
    string mMethodName;
    Parameter[] mParameters;
    MethodInfo mMethod;

    public EventDelegate() { }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
    }

    public MonoBehaviour target
    {
        get { return mTarget; }
        set { mTarget = value; mMethod = null; mParameters = null; }
    }

    public string methodName
    {
        get { return mMethodName; }
        set { mMethodName = value; mMethod = null; mParameters = null; }
    }

    // One slot per argument of the target method; callers fill in the values.
    public Parameter[] parameters
    {
        get
        {
            Cache();
            return mParameters ?? new Parameter[0];
        }
    }

    public bool isValid { get { return mTarget != null && !string.IsNullOrEmpty(mMethodName); } }

    void Cache()
    {
        if (mMethod != null || !isValid) return;
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (Type t = mTarget.GetType(); t != null && mMethod == null; t = t.BaseType)
            foreach (MethodInfo m in t.GetMethods(flags))
                if (m.Name == mMethodName) { mMethod = m; break; }
        if (mMethod == null) return;
        ParameterInfo[] info = mMethod.GetParameters();
        if (mParameters == null || mParameters.Length != info.Length)
        {
            mParameters = new Parameter[info.Length];
            for (int i = 0; i < info.Length; ++i) mParameters[i] = new Parameter { expectedType = info[i].ParameterType };
        }
    }

    // Calls the method; false when the target is gone or has no such method.
    public bool Execute()
    {
        if (!isValid || !mTarget) return false;
        Cache();
        if (mMethod == null)
        {
            Debug.LogError("EventDelegate: " + mTarget.GetType() + " has no method " + mMethodName);
            return false;
        }
        object[] args = new object[mParameters.Length];
        for (int i = 0; i < args.Length; ++i)
        {
            object v = mParameters[i].value;
            Type want = mParameters[i].expectedType;
            if (v == null && want.IsValueType) v = Activator.CreateInstance(want);
            else if (v != null && !want.IsInstanceOfType(v) && v is IConvertible) v = Convert.ChangeType(v, want);
            args[i] = v;
        }
        try
        {
            mMethod.Invoke(mTarget, args);
        }
        catch (TargetInvocationException e)
        {
            System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException ?? e).Throw();
        }
        return true;
    }

    // Runs each delegate of the list; the list may change while it runs.
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate del in list.ToArray())
            if (del != null) del.Execute();
    }
}
