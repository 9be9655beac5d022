/*
 * Keeps a static registry of box-shaped areas, each tagged Live or Hide and with the character
 * type it serves, and picks random NavMesh points from them. Each area adds itself in Awake.
 * GetRandomPoint(AreaType, CharactersType) filters the registry on both tags and prunes destroyed
 * entries as it goes. It then picks one matching area at random, takes a random point inside its
 * scaled box, and snaps that point onto the NavMesh. Vector3.zero is the "nothing found" result
 * that callers test for. OnDrawGizmos draws each box as a green or red wireframe.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.AI;
/// <summary>
/// 角色区域
/// </summary>
public class ShootingCharactersArea : MonoBehaviour
{
    /// <summary>
    /// 角色区域类型
    /// </summary>
    public enum AreaType
    {
        /// <summary>
        /// 生存区域
        /// </summary>
        Live,
        /// <summary>
        /// 逃跑区域
        /// </summary>
        Hide
    }
    /// <summary>
    /// 角色区域管理列表
    /// </summary>
    private static List<ShootingCharactersArea> m_shootingAreas = new List<ShootingCharactersArea>();
    /// <summary>
    /// 区域数量
    /// </summary>
    public static int areasCount
    {
        // Can include destroyed areas until the next GetRandomPoint call prunes them.
        get { return m_shootingAreas.Count; }
    }
    /// <summary>
    /// 复写 awake 方法
    /// </summary>
    private void Awake()
    {
        //将自己加入对应的角色区域管理列表
        if (m_shootingAreas.Contains(this) == false)
        {
            // Static fields outlive scene loads, so this list persists; Contains keeps one entry
            // per instance, and Awake never removes entries.
            m_shootingAreas.Add(this);
        }
    }

    /// <summary>
    /// 获取随机点
    /// </summary>
    /// <param name="aType"></param>
    /// <param name="cType"></param>
    /// <returns></returns>
    public static Vector3 GetRandomPoint(AreaType aType, ShootingCharacters.CharactersType cType)
    {
        List<ShootingCharactersArea> sharingAreas = new List<ShootingCharactersArea>();
        for (int i = 0; i < m_shootingAreas.Count; i++)
        {
            ShootingCharactersArea area = m_shootingAreas[i];
            // Unity's overloaded comparison treats destroyed components as null, so areas from
            // unloaded scenes land in the else branch.
            if (area != null)
            {
                if (area.areaType == aType && area.charactersType == cType)
                {
                    sharingAreas.Add(area);
                }
            }
            else
            {
                // Stepping i back after RemoveAt keeps the entry that shifted into this slot from
                // being skipped.
                m_shootingAreas.RemoveAt(i);
                i--;
            }
        }
        Vector3 point = Vector3.zero;
        if (sharingAreas.Count > 0)
        {
            // The integer Random.Range excludes its upper bound, so every matching area is equally
            // likely, whatever its size.
            ShootingCharactersArea aArea = sharingAreas[Random.Range(0, sharingAreas.Count)];
            Vector3 rPoint = aArea.GetRandomPoint();
            UnityEngine.AI.NavMeshHit hit;
            // Samples within 30 units on NavMesh area mask 1, so the random point inside the box
            // is moved onto walkable ground; when nothing is found, zero is kept.
            if (UnityEngine.AI.NavMesh.SamplePosition(rPoint, out hit, 30, 1))
            {
                point = hit.position;
            }
        }
        // Also zero when no area matches both types.
        return point;
    }
    /// <summary>
    /// 获取随机点
    /// </summary>
    /// <returns></returns>
    public Vector3 GetRandomPoint()
    {
        // Returns a uniform point in an axis-aligned box centred on the transform, with
        // half-extents of size times localScale, halved. For example, size (4,0,6) and scale
        // (2,1,1) give x within ±4, y fixed and z within ±3. Rotation and parent scale are not
        // applied.
        Vector3 p = transform.position;
        Vector3 scale = transform.localScale;
        Vector3 realSize = new Vector3(size.x * scale.x, size.y * scale.y, size.z * scale.z) * 0.5f;
        Vector3 point = new Vector3(Random.Range(p.x - realSize.x, p.x + realSize.x), Random.Range(p.y - realSize.y, p.y + realSize.y), Random.Range(p.z - realSize.z, p.z + realSize.z));
        return point;
    }
    public AreaType areaType;//区域类型
    /// <summary>
    /// 角色类型
    /// </summary>
    public ShootingCharacters.CharactersType charactersType;
    public bool isLimitCount;
    public int maxCount;
    public bool isLimitCharacters;
    /// <summary>
    /// Box size before localScale; both GetRandomPoint and OnDrawGizmos use it.
    /// </summary>
    public Vector3 size = Vector3.one;
    public List<ShootingCharacters> limitCharacters = new List<ShootingCharacters>();

    /// <summary>
    /// 使用调试线绘制器可视范围
    /// </summary>
    void OnDrawGizmos()
    {
        Vector3 p = transform.position;
        Vector3 scale = transform.localScale;
        // Same half-extent math as GetRandomPoint, so the drawn box matches the area that is
        // sampled.
        Vector3 realSize = new Vector3(size.x * scale.x, size.y * scale.y, size.z * scale.z) * 0.5f;
        switch (areaType)
        {
            case AreaType.Live:
                Gizmos.color = Color.green;
                break;
            case AreaType.Hide:
                Gizmos.color = Color.red;
                break;
        }

        // Twelve box edges: four along x, then four along y, then four along z.
        Gizmos.DrawLine(new Vector3(p.x + realSize.x, p.y - realSize.y, p.z - realSize.z), new Vector3(p.x - realSize.x, p.y - realSize.y, p.z - realSize.z));
        Gizmos.DrawLine(new Vector3(p.x + realSize.x, p.y + realSize.y, p.z - realSize.z), new Vector3(p.x - realSize.x, p.y + realSize.y, p.z - realSize.z));
        Gizmos.DrawLine(new Vector3(p.x + realSize.x, p.y - realSize.y, p.z + realSize.z), new Vector3(p.x - realSize.x, p.y - realSize.y, p.z + realSize.z));
        Gizmos.DrawLine(new Vector3(p.x + realSize.x, p.y + realSize.y, p.z + realSize.z), new Vector3(p.x - realSize.x, p.y + realSize.y, p.z + realSize.z));
        Gizmos.DrawLine(new Vector3(p.x + realSize.x, p.y + realSize.y, p.z - realSize.z), new Vector3(p.x + realSize.x, p.y - realSize.y, p.z - realSize.z));
        Gizmos.DrawLine(new Vector3(p.x - realSize.x, p.y + realSize.y, p.z - realSize.z), new Vector3(p.x - realSize.x, p.y - realSize.y, p.z - realSize.z));
        Gizmos.DrawLine(new Vector3(p.x + realSize.x, p.y + realSize.y, p.z + realSize.z), new Vector3(p.x + realSize.x, p.y - realSize.y, p.z + realSize.z));
        Gizmos.DrawLine(new Vector3(p.x - realSize.x, p.y + realSize.y, p.z + realSize.z), new Vector3(p.x - realSize.x, p.y - realSize.y, p.z + realSize.z));
        Gizmos.DrawLine(new Vector3(p.x + realSize.x, p.y + realSize.y, p.z - realSize.z), new Vector3(p.x + realSize.x, p.y + realSize.y, p.z + realSize.z));
        Gizmos.DrawLine(new Vector3(p.x - realSize.x, p.y + realSize.y, p.z - realSize.z), new Vector3(p.x - realSize.x, p.y + realSize.y, p.z + realSize.z));
        Gizmos.DrawLine(new Vector3(p.x + realSize.x, p.y - realSize.y, p.z - realSize.z), new Vector3(p.x + realSize.x, p.y - realSize.y, p.z + realSize.z));
        Gizmos.DrawLine(new Vector3(p.x - realSize.x, p.y - realSize.y, p.z - realSize.z), new Vector3(p.x - realSize.x, p.y - realSize.y, p.z + realSize.z));
    }
}
