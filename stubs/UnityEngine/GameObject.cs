// Stand-in for the Unity engine (not the project's code): GameObject, Component, Behaviour and
// MonoBehaviour with coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public sealed class GameObject : Object
{
    internal bool m_activeSelf = true;
    internal bool m_dontDestroyOnLoad;
    internal bool m_destroying;
    internal readonly List<Component> m_components = new List<Component>();
    internal readonly Transform m_transform;
    [SerializeField] internal int m_layer;

    public GameObject() : this("New Game Object", true) { }
    public GameObject(string name) : this(name, true) { }
    public GameObject(string name, params Type[] components) : this(name, true)
    {
        foreach (Type t in components) AddComponent(t);
    }
    internal GameObject(string name, bool active)
    {
        m_name = name ?? "";
        m_activeSelf = active;
        // Every object gets a RectTransform in this stub, unlike Unity, where a new GameObject has
        // a plain Transform.
        m_transform = new RectTransform { m_gameObject = this, m_seq = ++Engine.s_seq };
        m_components.Add(m_transform);
        Engine.s_objects.Add(this);
    }

    public GameObject gameObject => this;
    public Transform transform => m_transform;
    public int layer { get => m_layer; set => m_layer = value; }
    public bool activeSelf => m_activeSelf;
    public bool activeInHierarchy
    {
        get
        {
            for (Transform t = m_transform; t != null; t = t.m_parent)
            {
                if (!t.m_gameObject.m_activeSelf) return false;
            }
            return true;
        }
    }

    public void SetActive(bool value)
    {
        if (m_activeSelf == value || m_destroyed) return;
        m_activeSelf = value;
        Engine.RefreshTree(this);
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
    public Component AddComponent(Type type)
    {
        if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
            throw new ArgumentException("AddComponent: " + type + " is not a concrete Component");
        if (typeof(Transform).IsAssignableFrom(type)) return m_transform;
        var c = (Component)Activator.CreateInstance(type, true);
        c.m_gameObject = this;
        c.m_seq = ++Engine.s_seq;
        m_components.Add(c);
        if (c is Behaviour b) Engine.s_behaviours.Add(b);
        if (Engine.s_cloning == 0) Engine.RefreshComponent(c);
        return c;
    }

    public T GetComponent<T>()
    {
        foreach (Component c in m_components)
        {
            if (c is T t && !c.m_destroyed) return t;
        }
        return default;
    }
    public Component GetComponent(Type type)
    {
        foreach (Component c in m_components)
        {
            if (type.IsInstanceOfType(c) && !c.m_destroyed) return c;
        }
        return null;
    }
    public T[] GetComponents<T>()
    {
        var list = new List<T>();
        foreach (Component c in m_components)
        {
            if (c is T t && !c.m_destroyed) list.Add(t);
        }
        return list.ToArray();
    }
    public T GetComponentInChildren<T>(bool includeInactive)
    {
        T[] all = GetComponentsInChildren<T>(includeInactive);
        return all.Length > 0 ? all[0] : default;
    }
    public T[] GetComponentsInChildren<T>(bool includeInactive)
    {
        var list = new List<T>();
        Collect(this, includeInactive, list);
        return list.ToArray();
    }
    static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
    {
        if (!includeInactive && !go.activeInHierarchy) return;
        foreach (Component c in go.m_components)
        {
            if (c is T t && !c.m_destroyed) list.Add(t);
        }
        foreach (Transform child in go.m_transform.m_children) Collect(child.m_gameObject, includeInactive, list);
    }
    public T GetComponentInParent<T>() => GetComponentInParent<T>(false);
    public T GetComponentInParent<T>(bool includeInactive)
    {
        for (Transform t = m_transform; t != null; t = t.m_parent)
        {
            if (!includeInactive && !t.m_gameObject.activeInHierarchy) continue;
            T found = t.m_gameObject.GetComponent<T>();
            if (found != null) return found;
        }
        return default;
    }
}

public class Component : Object
{
    internal GameObject m_gameObject;
    internal int m_seq;
    internal bool m_awoken, m_enabledCalled, m_queued, m_started;

    public GameObject gameObject => m_gameObject;
    public Transform transform => m_gameObject?.m_transform;
    internal virtual bool isEnabledSelf => true;

    public T GetComponent<T>() => m_gameObject.GetComponent<T>();
    public T[] GetComponents<T>() => m_gameObject.GetComponents<T>();
    public T GetComponentInChildren<T>() => m_gameObject.GetComponentInChildren<T>(false);
    public T[] GetComponentsInChildren<T>() => m_gameObject.GetComponentsInChildren<T>(false);
    public T[] GetComponentsInChildren<T>(bool includeInactive) => m_gameObject.GetComponentsInChildren<T>(includeInactive);
    public T GetComponentInParent<T>() => m_gameObject.GetComponentInParent<T>(false);
}

public class Behaviour : Component
{
    [SerializeField] internal bool m_enabled = true;
    public bool enabled
    {
        get => m_enabled;
        set
        {
            if (m_enabled == value) return;
            m_enabled = value;
            Engine.UpdateState(this);
        }
    }
    internal override bool isEnabledSelf => m_enabled;
    /// <summary>Scripts: between OnEnable and OnDisable. The engine's own components: enabled on an
    /// active object, ready before any script's Awake.</summary>
    public bool isActiveAndEnabled => this is MonoBehaviour ? m_enabledCalled : m_enabled && !m_destroyed && m_gameObject.activeInHierarchy;
    /// <summary>Per-frame work of the engine's own behaviours (after the scripts' Update).</summary>
    internal virtual void EngineUpdate() { }
}

public class MonoBehaviour : Behaviour
{
    public Coroutine StartCoroutine(IEnumerator routine)
    {
        if (routine == null) throw new NullReferenceException("routine is null");
        if (!m_gameObject.activeInHierarchy)
        {
            Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
            return null;
        }
        var c = new Coroutine { m_owner = this, m_routine = routine };
        Engine.s_coroutines.Add(c);
        Engine.Advance(c);
        return c;
    }
    public void StopAllCoroutines()
    {
        foreach (Coroutine c in Engine.s_coroutines)
        {
            if (ReferenceEquals(c.m_owner, this)) c.m_done = true;
        }
    }
}

public class YieldInstruction { }

public sealed class Coroutine : YieldInstruction
{
    internal MonoBehaviour m_owner;
    internal IEnumerator m_routine;
    internal bool m_done;
    internal int m_frame;
    internal double m_wakeTime;
    internal Coroutine m_waitFor;
}

/// <summary>Waits the given seconds of scaled time.</summary>
public sealed class WaitForSeconds : YieldInstruction
{
    internal readonly float m_seconds;
    public WaitForSeconds(float seconds) { m_seconds = seconds; }
}
