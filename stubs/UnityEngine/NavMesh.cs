// Stand-in for the Unity engine (not the project's code): navigation on a flat world that is walkable
// everywhere, with an agent that walks straight to its destination.
using System;

namespace UnityEngine.AI;

public struct NavMeshHit
{
    public Vector3 position { get; set; }
}

/// <summary>The world is flat and walkable everywhere.</summary>
public static class NavMesh
{
    public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
    {
        hit = new NavMeshHit { position = sourcePosition };
        return true;
    }
}

/// <summary>Each frame it walks straight to its destination at speed (scaled time), facing
/// where it goes, and stops at the stopping distance.</summary>
public class NavMeshAgent : Behaviour
{
    [SerializeField] internal float m_speed = 3.5f;
    [SerializeField] internal float m_stoppingDistance;
    bool m_hasPath;
    Vector3 m_destination;

    public float speed { get => m_speed; set => m_speed = value; }
    public float stoppingDistance { get => m_stoppingDistance; set => m_stoppingDistance = value; }
    public bool isStopped { get; set; }
    /// <summary>Straight-line distance left to the destination (0 with none).</summary>
    public float remainingDistance => m_hasPath ? Vector3.Distance(transform.position, m_destination) : 0;

    public bool SetDestination(Vector3 target)
    {
        m_destination = target;
        m_hasPath = true;
        return true;
    }

    internal override void EngineUpdate()
    {
        if (!m_hasPath || isStopped || Time.deltaTime <= 0) return;
        Vector3 pos = transform.position, to = m_destination - pos;
        float left = to.magnitude - m_stoppingDistance;
        if (left <= 0) return;
        float step = Math.Min(m_speed * Time.deltaTime, left);
        Vector3 dir = to / to.magnitude;
        transform.position = pos + dir * step;
        Vector3 flat = new Vector3(dir.x, 0, dir.z);
        if (flat.sqrMagnitude > 1e-6f) transform.rotation = Quaternion.LookRotation(flat);
    }
}
