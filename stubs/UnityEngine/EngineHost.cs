// Stand-in for the Unity engine (not the project's code): the player loop (lifecycle messages,
// coroutines, layout, destroys, scene loads) and EngineHost, through which a host program or a test
// builds scenes and runs frames in place of the engine's editor and player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine;

/// <summary>The host's side of the engine: scenes, frames and a clean slate.</summary>
public static class EngineHost
{
    /// <summary>Destroys every object at once (no callbacks) and resets time, input, screen,
    /// scenes and Random. PlayerPrefs are kept.</summary>
    public static void Reset()
    {
        foreach (GameObject go in Engine.s_objects)
        {
            foreach (Component c in go.m_components) c.m_destroyed = true;
            go.m_destroyed = true;
        }
        Engine.s_objects.Clear();
        Engine.s_behaviours.Clear();
        foreach (Coroutine c in Engine.s_coroutines) c.m_done = true;
        Engine.s_coroutines.Clear();
        Engine.s_pendingDestroys.Clear();
        Engine.s_deferred.Clear();
        Engine.s_dirtyLayouts.Clear();
        Engine.s_scenes.Clear();
        Engine.s_defer = 0;
        Engine.s_cloning = 0;
        Engine.s_requestedScene = null;
        Engine.s_activeScene = "";
        Time.Reset();
        Input.Reset();
        Screen.SetResolution(1920, 1080, true);
        EventSystems.EventSystem.current = null;
        RenderTexture.active = null;
        Random.InitState(0);
    }

    public static void RegisterScene(string name, Action build) { Engine.s_scenes[name] = build; }

    /// <summary>Loads a registered scene now: every object not kept by DontDestroyOnLoad is
    /// destroyed, then the scene is built with Awakes deferred until it is complete.</summary>
    public static void LoadScene(string name)
    {
        if (!Engine.s_scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not registered");
        Engine.LoadSceneNow(name);
    }

    /// <summary>One frame: Start, Update, engine behaviours, coroutines, LateUpdate, layout,
    /// destroys, then a scene load requested through SceneManager.</summary>
    public static void Step(float unscaledDelta = 1f / 30f) { Engine.Frame(unscaledDelta); }

    /// <summary>Steps frames of 1/30 s until that much unscaled time has passed.</summary>
    public static void Run(float seconds)
    {
        int frames = (int)Math.Ceiling(seconds * 30 - 1e-3);
        for (int i = 0; i < frames; i++) Step();
    }

    public static string activeScene => Engine.s_activeScene;

    /// <summary>Live root objects, in creation order.</summary>
    public static List<GameObject> RootObjects()
    {
        var list = new List<GameObject>();
        foreach (GameObject go in Engine.s_objects)
        {
            if (!go.m_destroyed && go.m_transform.m_parent == null) list.Add(go);
        }
        return list;
    }
}

/// <summary>
/// This stub only ever sends these messages to scripts, unlike Unity, which also calls others such
/// as FixedUpdate and OnApplicationQuit; those are never called here.
/// </summary>
internal enum Lifecycle { Awake, Start, Update, LateUpdate, OnEnable, OnDisable, OnDestroy, OnTransformChildrenChanged }

/// <summary>The engine's internal state and player loop.</summary>
internal static class Engine
{
    internal static readonly List<GameObject> s_objects = new List<GameObject>();
    internal static readonly List<Behaviour> s_behaviours = new List<Behaviour>();
    internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
    internal static readonly List<KeyValuePair<Object, double>> s_pendingDestroys = new List<KeyValuePair<Object, double>>();
    internal static readonly List<Component> s_deferred = new List<Component>();
    internal static readonly List<LayoutGroup> s_dirtyLayouts = new List<LayoutGroup>();
    internal static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
    internal static int s_seq, s_defer, s_cloning;
    internal static string s_requestedScene;
    internal static string s_activeScene = "";

    // ------------------------------------------------------------ lifecycle messages

    static readonly Dictionary<Type, MethodInfo[]> s_methods = new Dictionary<Type, MethodInfo[]>();
    static readonly string[] s_names = Enum.GetNames(typeof(Lifecycle));

    static MethodInfo[] Methods(Type type)
    {
        if (s_methods.TryGetValue(type, out MethodInfo[] ms)) return ms;
        ms = new MethodInfo[s_names.Length];
        for (int i = 0; i < s_names.Length; i++)
        {
            // The most derived declaration wins; private methods of base classes count too.
            for (Type k = type; k != null && k != typeof(MonoBehaviour) && k != typeof(ScriptableObject)
                && k != typeof(Behaviour) && k != typeof(Component) && k != typeof(Object); k = k.BaseType)
            {
                MethodInfo m = k.GetMethod(s_names[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                    null, Type.EmptyTypes, null);
                if (m != null && !m.IsGenericMethodDefinition) { ms[i] = m; break; }
            }
        }
        return s_methods[type] = ms;
    }

    internal static object Call(Object target, Lifecycle message)
    {
        MethodInfo m = Methods(target.GetType())[(int)message];
        if (m == null) return null;
        try
        {
            return m.Invoke(target, null);
        }
        catch (TargetInvocationException e)
        {
            Debug.LogException(e.InnerException ?? e);
            return null;
        }
    }

    internal static void BeginDefer() { s_defer++; }
    internal static void EndDefer()
    {
        if (s_defer > 0) s_defer--;
        while (s_defer == 0 && s_deferred.Count > 0)
        {
            var list = new List<Component>(s_deferred);
            s_deferred.Clear();
            list.Sort((a, b) => a.m_seq.CompareTo(b.m_seq));
            foreach (Component c in list)
            {
                c.m_queued = false;
                RefreshComponent(c);
            }
        }
    }

    /// <summary>Brings every component of the object and its children in line with its state:
    /// Awake when first active, OnEnable/OnDisable, coroutines stopped when inactive.</summary>
    internal static void RefreshTree(GameObject go)
    {
        if (go.m_destroyed) return;
        foreach (Component c in go.m_components.ToArray()) RefreshComponent(c);
        foreach (Transform t in go.m_transform.m_children.ToArray()) RefreshTree(t.m_gameObject);
    }

    internal static void RefreshComponent(Component c)
    {
        if (c.m_destroyed) return;
        GameObject go = c.m_gameObject;
        if (!c.m_awoken && go.activeInHierarchy && !go.m_destroying)
        {
            if (s_defer > 0)
            {
                if (!c.m_queued) { c.m_queued = true; s_deferred.Add(c); }
                return;
            }
            c.m_awoken = true;
            Call(c, Lifecycle.Awake);
            if (c.m_destroyed) return;
        }
        UpdateState(c);
        if (c is MonoBehaviour mb && !go.activeInHierarchy) StopAll(mb);
    }

    /// <summary>Calls OnEnable or OnDisable when "awake, enabled and active" changes.</summary>
    internal static void UpdateState(Component c)
    {
        GameObject go = c.m_gameObject;
        bool want = !c.m_destroyed && c.m_awoken && c.isEnabledSelf && !go.m_destroying && go.activeInHierarchy;
        if (want == c.m_enabledCalled) return;
        c.m_enabledCalled = want;
        Call(c, want ? Lifecycle.OnEnable : Lifecycle.OnDisable);
    }

    internal static void ChildrenChanged(Transform parent)
    {
        GameObject go = parent.m_gameObject;
        if (go.m_destroying || !go.activeInHierarchy) return;
        foreach (Component c in go.m_components.ToArray())
        {
            if (c.m_awoken && !c.m_destroyed) Call(c, Lifecycle.OnTransformChildrenChanged);
        }
    }

    static void StopAll(MonoBehaviour mb)
    {
        foreach (Coroutine c in s_coroutines)
        {
            if (ReferenceEquals(c.m_owner, mb)) c.m_done = true;
        }
    }

    // ------------------------------------------------------------ destroy

    internal static void DestroyNow(Object obj, bool callbacks)
    {
        if (Object.IsNull(obj)) return;
        if (obj is GameObject go)
        {
            DestroyGameObject(go, callbacks);
        }
        else if (obj is Transform)
            Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
        else if (obj is Component c)
        {
            if (callbacks && c.m_enabledCalled)
            {
                c.m_enabledCalled = false;
                Call(c, Lifecycle.OnDisable);
            }
            if (callbacks && c.m_awoken) Call(c, Lifecycle.OnDestroy);
            c.m_destroyed = true;
            c.m_gameObject.m_components.Remove(c);
            if (c is MonoBehaviour mb) StopAll(mb);
        }
        else
            obj.m_destroyed = true;
    }

    static void Collect(GameObject go, List<GameObject> all)
    {
        all.Add(go);
        foreach (Transform t in go.m_transform.m_children) Collect(t.m_gameObject, all);
    }

    static void DestroyGameObject(GameObject go, bool callbacks)
    {
        var all = new List<GameObject>();
        Collect(go, all);
        foreach (GameObject g in all) g.m_destroying = true;
        Transform parent = go.m_transform.m_parent;
        if (parent != null)
        {
            parent.m_children.Remove(go.m_transform);
            go.m_transform.m_parent = null;
            ChildrenChanged(parent);
        }
        if (callbacks)
        {
            foreach (GameObject g in all)
            {
                foreach (Component c in g.m_components.ToArray())
                {
                    if (c.m_enabledCalled) { c.m_enabledCalled = false; Call(c, Lifecycle.OnDisable); }
                }
            }
            foreach (GameObject g in all)
            {
                foreach (Component c in g.m_components.ToArray())
                {
                    if (c.m_awoken && !c.m_destroyed) Call(c, Lifecycle.OnDestroy);
                }
            }
        }
        foreach (GameObject g in all)
        {
            foreach (Component c in g.m_components)
            {
                c.m_destroyed = true;
                if (c is MonoBehaviour mb) StopAll(mb);
            }
            g.m_destroyed = true;
        }
        s_objects.RemoveAll(g => g.m_destroyed);
    }

    // ------------------------------------------------------------ coroutines

    internal static void Advance(Coroutine c)
    {
        bool more;
        try
        {
            more = c.m_routine.MoveNext();
        }
        catch (Exception e)
        {
            Debug.LogException(e);
            more = false;
        }
        if (c.m_done) return;
        if (!more) { c.m_done = true; return; }
        c.m_frame = Time.frameCount;
        c.m_wakeTime = double.MinValue;
        c.m_waitFor = null;
        object y = c.m_routine.Current;
        if (y is WaitForSeconds w) c.m_wakeTime = Time.s_time + w.m_seconds;
        else if (y is Coroutine co) c.m_waitFor = co;
        else if (y is IEnumerator ie) c.m_waitFor = c.m_owner.StartCoroutine(ie);
    }

    static bool Ready(Coroutine c) =>
        Time.frameCount > c.m_frame && Time.s_time >= c.m_wakeTime - 1e-7 && (c.m_waitFor == null || c.m_waitFor.m_done);

    // ------------------------------------------------------------ frame

    internal static void Frame(float unscaledDelta)
    {
        Input.BeginFrame();
        Time.Advance(unscaledDelta);
        for (int i = 0; i < s_behaviours.Count; i++)
        {
            if (s_behaviours[i] is MonoBehaviour b && !b.m_started && b.m_enabledCalled && !b.m_destroyed)
            {
                b.m_started = true;
                if (Call(b, Lifecycle.Start) is IEnumerator e && b.m_gameObject.activeInHierarchy) b.StartCoroutine(e);
            }
        }
        int n = s_behaviours.Count;
        RunUpdate(n, Lifecycle.Update);
        for (int i = 0; i < n; i++)
        {
            Behaviour b = s_behaviours[i];
            if (!(b is MonoBehaviour) && b.m_enabledCalled && !b.m_destroyed) b.EngineUpdate();
        }
        foreach (Coroutine c in s_coroutines.ToArray())
        {
            if (!c.m_done && Ready(c)) Advance(c);
        }
        s_coroutines.RemoveAll(c => c.m_done);
        RunUpdate(n, Lifecycle.LateUpdate);
        LayoutPass();
        for (int i = 0; i < s_pendingDestroys.Count; i++)
        {
            KeyValuePair<Object, double> p = s_pendingDestroys[i];
            if (p.Value <= Time.s_time + 1e-7)
            {
                s_pendingDestroys.RemoveAt(i--);
                DestroyNow(p.Key, true);
            }
        }
        s_behaviours.RemoveAll(b => b.m_destroyed);
        if (s_requestedScene != null)
        {
            string scene = s_requestedScene;
            s_requestedScene = null;
            LoadSceneNow(scene);
        }
    }

    static void RunUpdate(int n, Lifecycle message)
    {
        for (int i = 0; i < n && i < s_behaviours.Count; i++)
        {
            Behaviour b = s_behaviours[i];
            if (b is MonoBehaviour && b.m_started && b.m_enabledCalled && !b.m_destroyed) Call(b, message);
        }
    }

    static void LayoutPass()
    {
        for (int pass = 0; pass < 8 && s_dirtyLayouts.Count > 0; pass++)
        {
            LayoutGroup[] list = s_dirtyLayouts.ToArray();
            s_dirtyLayouts.Clear();
            foreach (LayoutGroup g in list)
            {
                if (g.m_destroyed || !g.IsActive()) continue;
                try
                {
                    g.CalculateLayoutInputHorizontal();
                    g.CalculateLayoutInputVertical();
                    g.SetLayoutHorizontal();
                    g.SetLayoutVertical();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }

    internal static void LoadSceneNow(string name)
    {
        foreach (GameObject root in EngineHost.RootObjects())
        {
            if (!root.m_destroyed && !root.m_dontDestroyOnLoad) DestroyGameObject(root, true);
        }
        s_activeScene = name;
        BeginDefer();
        try
        {
            s_scenes[name]();
        }
        finally
        {
            EndDefer();
        }
    }
}
