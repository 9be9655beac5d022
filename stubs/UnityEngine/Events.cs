// Stand-in for the Unity engine (not the project's code): UnityEvent and UnityAction.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events;

public delegate void UnityAction();
public delegate void UnityAction<T0>(T0 arg0);

/// <summary>Listeners added at run time; a clone made by Instantiate starts with none.</summary>
public abstract class UnityEventBase
{
    internal readonly List<Delegate> m_listeners = new List<Delegate>();
}

public class UnityEvent : UnityEventBase
{
    public void AddListener(UnityAction call) { m_listeners.Add(call); }
    public void Invoke()
    {
        foreach (Delegate d in m_listeners.ToArray()) ((UnityAction)d)();
    }
}

public class UnityEvent<T0> : UnityEventBase
{
    public void AddListener(UnityAction<T0> call) { m_listeners.Add(call); }
    public void Invoke(T0 arg0)
    {
        foreach (Delegate d in m_listeners.ToArray()) ((UnityAction<T0>)d)(arg0);
    }
}
