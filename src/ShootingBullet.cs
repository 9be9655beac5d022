using UnityEngine;

/// <summary>
/// 子弹：开火后飞向最后一个命中点，到达后命中所有目标。
/// </summary>
public class ShootingBullet : ShootingItem
{
    [Header("BulletSetting")]
    public ShootingPropertyValue windResistance = new ShootingPropertyValue();
    /// <summary>
    /// Units per second of scaled time, so slow motion slows the bullet.
    /// </summary>
    public float speed = 300;

    private FireData m_fireData;
    private bool m_isHit;

    /// <summary>
    /// True once the bullet has arrived, whether it hit anything or not.
    /// </summary>
    public bool isHit
    {
        get { return m_isHit; }
    }

    public void Fire(FireData fireData)
    {
        m_fireData = fireData;
    }

    void Update()
    {
        if (m_fireData == null || m_isHit)
        {
            return;
        }
        // Read every frame: the position is local to its target, so a moving animal is followed.
        // A shot with no position at all (an AI miss) flies to the zero that FireData gives.
        Vector3 hitPosition = m_fireData.GetHitPosition(Mathf.Max(m_fireData.targetPositions.Count - 1, 0));
        transform.position = Vector3.MoveTowards(transform.position, hitPosition, speed * Time.deltaTime);
        if (transform.position == hitPosition)
        {
            m_isHit = true;
            Destroy(gameObject, 1f);
            for (int i = 0; i < m_fireData.targets.Count; i++)
            {
                m_fireData.targets[i].BulletHit(m_fireData.GetHitPosition(i));
            }
        }
    }
}
