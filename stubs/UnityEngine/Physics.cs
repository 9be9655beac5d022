// Stand-in for the Unity engine (not the project's code): ray casts against oriented box colliders.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class Collider : Component
{
    /// <summary>Entry distance of the ray, or null when it misses (or starts inside).</summary>
    internal virtual float? Intersect(Ray ray) => null;
}

public class BoxCollider : Collider
{
    [SerializeField] internal Vector3 m_center;
    [SerializeField] internal Vector3 m_size = Vector3.one;
    public Vector3 size { get => m_size; set => m_size = value; }

    internal override float? Intersect(Ray ray)
    {
        // Slab test in the collider's local space, where the box is axis aligned.
        Transform t = transform;
        Vector3 o = t.InverseTransformPoint(ray.origin);
        Vector3 d = t.InverseTransformPoint(ray.origin + ray.direction) - o;
        Vector3 min = m_center - m_size * 0.5f, max = m_center + m_size * 0.5f;
        float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
        for (int i = 0; i < 3; i++)
        {
            float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z;
            float lo = i == 0 ? min.x : i == 1 ? min.y : min.z, hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
            if (Math.Abs(di) < 1e-12f)
            {
                if (oi < lo || oi > hi) return null;
                continue;
            }
            float a = (lo - oi) / di, b = (hi - oi) / di;
            if (a > b) (a, b) = (b, a);
            tMin = Math.Max(tMin, a);
            tMax = Math.Min(tMax, b);
            if (tMin > tMax) return null;
        }
        if (tMin < 0) return null;
        // World distance of the entry point (the local parameter is scaled).
        return (t.TransformPoint(o + d * tMin) - ray.origin).magnitude;
    }
}

public struct RaycastHit
{
    public Vector3 point { get; set; }
    public Collider collider { get; set; }
}

public static class Physics
{
    public const int IgnoreRaycastLayer = 1 << 2;
    public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

    /// <summary>Every enabled box collider on an active object that the ray enters; order is
    /// unspecified.</summary>
    public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
    {
        var hits = new List<RaycastHit>();
        foreach (GameObject go in Engine.s_objects)
        {
            if (go.m_destroyed || (layerMask & (1 << go.m_layer)) == 0 || !go.activeInHierarchy) continue;
            foreach (Component c in go.m_components)
            {
                if (!(c is Collider col) || c.m_destroyed) continue;
                float? dist = col.Intersect(ray);
                if (dist.HasValue && dist.Value <= maxDistance)
                    hits.Add(new RaycastHit { point = ray.GetPoint(dist.Value), collider = col });
            }
        }
        return hits.ToArray();
    }
}
