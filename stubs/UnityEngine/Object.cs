// Stand-in for the Unity engine (not the project's code): the base Object with destroyed-equals-null,
// Instantiate (deep clone of a hierarchy with references remapped) and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine;

public class Object
{
    internal string m_name = "";
    internal bool m_destroyed;
    internal readonly int m_id = ++s_lastId;
    static int s_lastId;

    public string name
    {
        get => this is Component c && c.m_gameObject != null ? c.m_gameObject.m_name : m_name;
        set { if (this is Component c && c.m_gameObject != null) c.m_gameObject.m_name = value; else m_name = value; }
    }

    public override string ToString() => IsNull(this) ? "null" : name + " (" + GetType().FullName + ")";
    public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
    public override int GetHashCode() => m_id;

    internal static bool IsNull(Object o) => ReferenceEquals(o, null) || o.m_destroyed;
    public static bool operator ==(Object a, Object b)
    {
        bool an = IsNull(a), bn = IsNull(b);
        return an || bn ? an && bn : ReferenceEquals(a, b);
    }
    public static bool operator !=(Object a, Object b) => !(a == b);

    /// <summary>Copy of a non-scene object (material, mesh, ...) for Instantiate.</summary>
    internal virtual Object CloneObject() => (Object)MemberwiseClone();

    // ---------------------------------------------------------------- Instantiate

    public static Object Instantiate(Object original, Transform parent)
    {
        if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
        GameObject rootGo = original as GameObject ?? (original as Component)?.gameObject;
        if (rootGo == null)
        {
            Object copy;
            if (original is ScriptableObject)
            {
                copy = ScriptableObject.CreateInstance(original.GetType());
                CopySerialized(original, copy, new Dictionary<Object, Object>(), 0);
            }
            else
                copy = original.CloneObject();
            copy.m_name = original.m_name + "(Clone)";
            return copy;
        }
        var map = new Dictionary<Object, Object>();
        Engine.BeginDefer();
        try
        {
            GameObject clone = CloneTree(rootGo, map);
            clone.m_name = rootGo.m_name + "(Clone)";
            foreach (var pair in map)
                CopySerialized(pair.Key, pair.Value, map, 0);
            if (parent != null)
                clone.transform.SetParent(parent, false);
            Engine.RefreshTree(clone);
        }
        finally
        {
            Engine.EndDefer();
        }
        return map[original];
    }
    public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original, null);
    public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent);

    static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
    {
        var go = new GameObject(src.m_name, src.m_activeSelf);
        map[src] = go;
        map[src.transform] = go.transform;
        Engine.s_cloning++;
        try
        {
            foreach (Component c in src.m_components.ToArray())
            {
                if (c is Transform || IsNull(c)) continue;
                map[c] = go.AddComponent(c.GetType());
            }
        }
        finally
        {
            Engine.s_cloning--;
        }
        foreach (Transform child in src.transform.m_children.ToArray())
        {
            GameObject cc = CloneTree(child.gameObject, map);
            cc.transform.m_parent = go.transform;
            go.transform.m_children.Add(cc.transform);
        }
        return go;
    }

    static bool IsSerialized(FieldInfo f) =>
        !f.IsStatic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && !typeof(Delegate).IsAssignableFrom(f.FieldType)
        && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));

    static readonly Dictionary<Type, FieldInfo[]> s_fields = new Dictionary<Type, FieldInfo[]>();
    static FieldInfo[] SerializedFields(Type t)
    {
        if (!s_fields.TryGetValue(t, out FieldInfo[] fs))
        {
            var list = new List<FieldInfo>();
            for (Type k = t; k != null && k != typeof(object); k = k.BaseType)
            {
                foreach (FieldInfo f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (IsSerialized(f)) list.Add(f);
                }
            }
            s_fields[t] = fs = list.ToArray();
        }
        return fs;
    }

    /// <summary>Copies the serialized fields of src into dst, pointing references into the cloned
    /// hierarchy at their clones.</summary>
    internal static void CopySerialized(object src, object dst, Dictionary<Object, Object> map, int depth)
    {
        foreach (FieldInfo f in SerializedFields(src.GetType()))
            f.SetValue(dst, CopyValue(f.GetValue(src), f.FieldType, map, depth));
    }

    static object CopyValue(object v, Type type, Dictionary<Object, Object> map, int depth)
    {
        if (v == null) return null;
        if (v is Object o) return map.TryGetValue(o, out Object c) ? c : o;
        // A UnityEvent field comes back as a new, empty event in this stub, so the clone has no
        // listeners; Unity's Instantiate copies the event's serialized persistent listeners.
        if (v is UnityEngine.Events.UnityEventBase) return Activator.CreateInstance(v.GetType(), true);
        Type t = v.GetType();
        if (t.IsValueType || v is string || depth > 10) return v;
        if (v is Array a)
        {
            Type et = t.GetElementType();
            Array na = Array.CreateInstance(et, a.Length);
            for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), et, map, depth + 1), i);
            return na;
        }
        if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
        {
            Type et = t.GetGenericArguments()[0];
            var nl = (IList)Activator.CreateInstance(t);
            foreach (object e in (IList)v) nl.Add(CopyValue(e, et, map, depth + 1));
            return nl;
        }
        if (t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t))
        {
            object n = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
            CopySerialized(v, n, map, depth + 1);
            return n;
        }
        return v;
    }

    // ---------------------------------------------------------------- Destroy

    public static void Destroy(Object obj) => Destroy(obj, 0);
    public static void Destroy(Object obj, float t)
    {
        if (IsNull(obj)) return;
        Engine.s_pendingDestroys.Add(new KeyValuePair<Object, double>(obj, Time.s_time + Math.Max(0, t)));
    }
    public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj, true);
    public static void DontDestroyOnLoad(Object target)
    {
        GameObject go = target as GameObject ?? (target as Component)?.gameObject;
        if (go != null) go.transform.root.gameObject.m_dontDestroyOnLoad = true;
    }
}

public class ScriptableObject : Object
{
    public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
    public static ScriptableObject CreateInstance(Type type)
    {
        var so = (ScriptableObject)Activator.CreateInstance(type, true);
        so.m_name = "";
        Engine.Call(so, Lifecycle.Awake);
        Engine.Call(so, Lifecycle.OnEnable);
        return so;
    }
}
