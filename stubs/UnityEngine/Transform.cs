// Stand-in for the Unity engine (not the project's code): the Transform hierarchy (local and world
// pose, parenting, sibling order) and RectTransform (size and anchored position, centred pivot).
using System.Collections.Generic;
using M4 = System.Numerics.Matrix4x4;

namespace UnityEngine;

public class Transform : Component
{
    [SerializeField] internal Vector3 m_localPosition;
    [SerializeField] internal Quaternion m_localRotation = Quaternion.identity;
    [SerializeField] internal Vector3 m_localScale = Vector3.one;
    internal Transform m_parent;
    internal readonly List<Transform> m_children = new List<Transform>();

    internal Transform() { }

    public Vector3 localPosition { get => m_localPosition; set => m_localPosition = value; }
    public Quaternion localRotation { get => m_localRotation; set => m_localRotation = value; }
    public Vector3 localScale { get => m_localScale; set => m_localScale = value; }
    public Vector3 localEulerAngles { get => m_localRotation.eulerAngles; set => m_localRotation = Quaternion.Euler(value); }

    public Transform parent { get => m_parent; set => SetParent(value, true); }
    public Transform root { get { Transform t = this; while (t.m_parent != null) t = t.m_parent; return t; } }
    public int childCount => m_children.Count;
    public Transform GetChild(int index) => m_children[index];

    /// <summary>Local-to-world matrix (System.Numerics row-vector convention).</summary>
    internal M4 localToWorld
    {
        get
        {
            M4 m = M4.CreateScale(m_localScale.x, m_localScale.y, m_localScale.z)
                * M4.CreateFromQuaternion(new System.Numerics.Quaternion(m_localRotation.x, m_localRotation.y, m_localRotation.z, m_localRotation.w))
                * M4.CreateTranslation(m_localPosition.x, m_localPosition.y, m_localPosition.z);
            return m_parent == null ? m : m * m_parent.localToWorld;
        }
    }

    public Vector3 position
    {
        get => m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition);
        set => m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value);
    }
    public Quaternion rotation
    {
        get => m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation;
        set => m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value;
    }
    public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
    public Vector3 lossyScale => m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale);
    public Vector3 forward => rotation * Vector3.forward;
    public Vector3 right => rotation * Vector3.right;
    public Vector3 up => rotation * Vector3.up;

    public Vector3 TransformPoint(Vector3 p)
    {
        System.Numerics.Vector3 r = System.Numerics.Vector3.Transform(new System.Numerics.Vector3(p.x, p.y, p.z), localToWorld);
        return new Vector3(r.X, r.Y, r.Z);
    }
    public Vector3 InverseTransformPoint(Vector3 p)
    {
        if (!M4.Invert(localToWorld, out M4 inv))
            return Quaternion.Inverse(rotation) * (p - position);
        System.Numerics.Vector3 r = System.Numerics.Vector3.Transform(new System.Numerics.Vector3(p.x, p.y, p.z), inv);
        return new Vector3(r.X, r.Y, r.Z);
    }

    public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
    public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
    public void LookAt(Vector3 worldPosition, Vector3 worldUp)
    {
        Vector3 d = worldPosition - position;
        if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, worldUp);
    }

    public void SetParent(Transform p, bool worldPositionStays)
    {
        if (p == m_parent) return;
        for (Transform t = p; t != null; t = t.m_parent)
        {
            if (t == this) { Debug.LogError("SetParent: a transform cannot be its own ancestor"); return; }
        }
        Vector3 wp = position, ws = lossyScale;
        Quaternion wr = rotation;
        Transform old = m_parent;
        old?.m_children.Remove(this);
        m_parent = p;
        p?.m_children.Add(this);
        if (worldPositionStays)
        {
            position = wp;
            rotation = wr;
            Vector3 ps = p == null ? Vector3.one : p.lossyScale;
            m_localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
        }
        if (old != null) Engine.ChildrenChanged(old);
        if (p != null) Engine.ChildrenChanged(p);
        Engine.RefreshTree(m_gameObject);
    }
    static float Div(float a, float b) => b == 0 ? a : a / b;

    /// <summary>Direct child by name, or a path of names separated by '/'.</summary>
    public Transform Find(string n)
    {
        Transform cur = this;
        foreach (string part in n.Split('/'))
        {
            Transform next = null;
            foreach (Transform c in cur.m_children)
            {
                if (c.m_gameObject.m_name == part) { next = c; break; }
            }
            if (next == null) return null;
            cur = next;
        }
        return cur;
    }

    public void SetSiblingIndex(int index)
    {
        // A root transform keeps its place in this stub; in Unity, SetSiblingIndex on a root
        // object reorders it among the scene's root objects.
        if (m_parent == null) return;
        List<Transform> list = m_parent.m_children;
        list.Remove(this);
        list.Insert(Mathf.Clamp(index, 0, list.Count), this);
        Engine.ChildrenChanged(m_parent);
    }
    public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
}

/// <summary>Every object's transform. Anchors and pivot are centred, so anchoredPosition is the
/// local x/y and rect is centred on the pivot with the size of sizeDelta.</summary>
public sealed class RectTransform : Transform
{
    [SerializeField] internal Vector2 m_sizeDelta = new Vector2(100, 100);

    public Vector2 sizeDelta { get => m_sizeDelta; set => m_sizeDelta = value; }
    public Vector2 anchoredPosition
    {
        get => new Vector2(m_localPosition.x, m_localPosition.y);
        set => m_localPosition = new Vector3(value.x, value.y, m_localPosition.z);
    }
    /// <summary>A root Canvas covers the screen; any other rect is sizeDelta around the pivot.</summary>
    public Rect rect
    {
        get
        {
            Vector2 s = m_parent == null && m_gameObject.GetComponent<Canvas>() != null ? new Vector2(Screen.width, Screen.height) : m_sizeDelta;
            return new Rect(-s.x / 2, -s.y / 2, s.x, s.y);
        }
    }
}
