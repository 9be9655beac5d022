/*
 * A hit zone that scores bullet hits and reports them. A Ring target splits targetRadius into
 * equal bands, one per RingData entry from the centre out, and maps a hit's distance to that
 * band's ring value. A Mesh target scores its fixed score. BulletHit places a hole and effect,
 * hides the object or plays a sound, then fires the serialized UnityEvent and the onHited
 * delegate. It runs in edit mode, where OnValidate rebuilds the child RoundTargetRenderer after
 * inspector edits.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
/// <summary>
/// 靶标
/// </summary>
[ExecuteInEditMode]
public class ShootingTarget : MonoBehaviour
{
    /// <summary>
    /// 击中事件
    /// </summary>
    [System.Serializable]
    public class OnHit : UnityEvent
    {
        public OnHit() { }
    }
    /// <summary>
    /// 圆环数据
    /// </summary>
    [System.Serializable]
    public class RingData
    {
        public Color color = Color.white;
        public Color fontColor = Color.black;
        [Range(1, 20)]
        public int ring = 1;
        public bool showRing = true;
    }
    public delegate void OnHited(ShootingTarget target);
    /// <summary>
    /// A plain delegate assigned from code, such as by ShootingCharacters in Start; unlike m_onHit
    /// it is not serialized.
    /// </summary>
    public OnHited onHited;
    [SerializeField]
    private OnHit m_onHit;
    /// <summary>
    /// 靶标类型
    /// </summary>
    public ShootingTargetType targetType;
    /// <summary>
    /// 器官靶标类型
    /// </summary>
    [HideInInspector]
    [SerializeField]
    ShootingOrganTargetType m_organTargetType;
    public ShootingOrganTargetType organTargetType { get { return m_organTargetType; } }
    public int score;
    /// <summary>
    /// When set, a hit deactivates the object and plays destroyAudio instead of hitAudio.
    /// </summary>
    public bool isHitDestroy;
    public bool isPuncture;
    public Cyvotor_AudioSetting destroyAudio;
    public Cyvotor_AudioSetting hitAudio;
    public GameObject bulletHoles;
    [HideInInspector]
    [SerializeField]
    GameObject m_hitEffect;
    [HideInInspector]
    [SerializeField]
    private List<RingData> ringDatas = new List<RingData>();//圆环数据
    /// <summary>
    /// Split evenly across the rings by both GetRing and GetRingPosition.
    /// </summary>
    public float targetRadius = 1;
    [Range(36, 90)]
    public int sampling = 36;
    [Range(0, 1)]
    public float fontSize = 1;
    [HideInInspector]
    [SerializeField]
    private RoundTargetRenderer m_roundTargetRenderer;
    public RoundTargetRenderer roundTargetRenderer { get { return m_roundTargetRenderer; } }
    /// <summary>
    /// 被攻击颜色变换材质
    /// </summary>
    public Material roundMaterial;

    [Range(0, 1)]
    public float roundValue = 1;
    public int ringCount { get { return ringDatas.Count; } }
    // Start is called before the first frame update
    void Start()
    {
        // Because of ExecuteInEditMode, this renaming also happens in the editor; organ types with
        // no case keep their name.
        switch (m_organTargetType)
        {
            case ShootingOrganTargetType.Head:
                gameObject.name = "头部";
                break;
            case ShootingOrganTargetType.Neck:
                gameObject.name = "脖子";
                break;
            case ShootingOrganTargetType.Heart:
                gameObject.name = "心脏";
                break;
            case ShootingOrganTargetType.Lung:
                gameObject.name = "肺部";
                break;
            case ShootingOrganTargetType.LeftArm:
                gameObject.name = "左前腿";
                break;
            case ShootingOrganTargetType.RightArm:
                gameObject.name = "右前腿";
                break;
            case ShootingOrganTargetType.Body:
                gameObject.name = "躯干";
                break;
            case ShootingOrganTargetType.LeftLeg:
                gameObject.name = "左后腿";
                break;
            case ShootingOrganTargetType.RightLeg:
                gameObject.name = "右后腿";
                break;
        }
    }

    /// <summary>
    /// 获取环数据
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public RingData GetRingData(int index)
    {
        // An index at or past the end returns null.
        if (index < ringCount)
        {
            return ringDatas[index];
        }
        return null;
    }

    /// <summary>
    /// 根据子弹击中点获取环数数
    /// </summary>
    /// <param name="position"></param>
    /// <returns></returns>
    public int GetRing(Vector3 position)
    {
        switch (targetType)
        {
            case ShootingTargetType.Ring:
                // Full 3D distance from the pivot.
                float radius = Vector3.Distance(position, transform.position);
                float ringMeterPerRing = targetRadius * 1f / ringCount;
                // Radius 1 with 10 rings gives 0.1 per band, so a hit 0.25 away reads
                // ringDatas[2]. Hits at or beyond targetRadius index past the list and score 0.
                // With no rings the band is infinite, the index is 0, and the score is 0.
                int ring = Mathf.FloorToInt(radius / ringMeterPerRing);
                if (ring < ringDatas.Count)
                {
                    RingData ringData = ringDatas[ring];
                    return ringData.ring;
                }
                break;
            case ShootingTargetType.Mesh:
                return score;
        }

        return 0;

    }

    /// <summary>
    /// 根据环数返回该环范围内的一个点
    /// </summary>
    /// <param name="thisRing"></param>
    /// <returns></returns>
    public Vector3 GetRingPosition(int thisRing)
    {
        float ringMeterPerRing = targetRadius * 1f / ringCount;

        // Uses the first entry with that ring value and picks a radius inside its band.
        for (int i = 0; i < ringDatas.Count; i++)
        {
            RingData ringData = ringDatas[i];
            if (ringData.ring == thisRing)
            {
                float radius = Random.Range(ringMeterPerRing * i, ringMeterPerRing * i + ringMeterPerRing);
                // The direction lies in the world X-Y plane.
                Vector3 dir = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0);
                Vector3 newPosition = transform.position + dir.normalized * radius;
                return newPosition;
            }
        }
        // Zero when no entry has that ring value.
        return Vector3.zero;
    }

    /// <summary>
    /// 强调一个环
    /// </summary>
    /// <param name="ring"></param>
    public void HighlightRing(int ring)
    {

    }
    /// <summary>
    /// 命中后
    /// </summary>
    /// <param name="hitPosition"></param>
    public void BulletHit(Vector3 hitPosition)
    {
        if (bulletHoles != null)
        {
            var bulletHole = Instantiate(bulletHoles, null);
            // Nudged 0.002 toward -Z. Parenting through transform.parent happens after the scale
            // is set, so the hole keeps its world size.
            bulletHole.transform.position = hitPosition + new Vector3(0, 0, -0.002f);
            bulletHole.transform.localScale = Vector3.one;
            bulletHole.transform.parent = transform;
            bulletHole.transform.eulerAngles = Vector3.zero;
        }

        if (isHitDestroy)
        {
            // Deactivating does not stop this method; the sound, effect and both events still
            // follow.
            gameObject.SetActive(false);
            Cyvotor_AudioManager.inter.Play(destroyAudio);
        }
        else
        {
            Cyvotor_AudioManager.inter.Play(hitAudio);
        }
        if (m_hitEffect != null)
        {
            GameObject hitEffect = Instantiate(m_hitEffect, null);
            hitEffect.transform.position = hitPosition;
            // The effect is destroyed after 1.3 seconds.
            Destroy(hitEffect, 1.3f);
        }
        // The inspector event fires before code subscribers; m_onHit must be assigned, since it is
        // called without a null check.
        m_onHit.Invoke();
        if (onHited != null)
        {
            onHited(this);
        }
    }
    /// <summary>
    /// 添加渲染器
    /// </summary>
    public void AddRoundTargetRenderer()
    {
        // Reuses an existing renderer in the hierarchy before creating one, so repeated calls
        // leave at most one created here.
        if (m_roundTargetRenderer != null)
        {
            return;
        }
        if (GetComponentInChildren<RoundTargetRenderer>() != null)
        {
            m_roundTargetRenderer = GetComponentInChildren<RoundTargetRenderer>();
            return;
        }
        GameObject go = new GameObject();
        go.transform.parent = transform;
        // The chained assignment sets both local rotation and local position to zero.
        go.transform.localEulerAngles = go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        m_roundTargetRenderer = go.AddComponent<RoundTargetRenderer>();
        go.name = "RoundTargetRenderer";
        m_roundTargetRenderer.RestMesh(this);
    }
    /// <summary>
    /// 清除渲染器
    /// </summary>
    public void RemoveTargetRenderer()
    {
        if (m_roundTargetRenderer != null)
        {
            // DestroyImmediate works in edit mode, where Destroy cannot be used; the field then
            // compares equal to null.
            DestroyImmediate(m_roundTargetRenderer.gameObject);
        }
    }
    private void OnValidate()
    {
        // Skipped in play mode, so inspector tweaks during play do not rebuild the mesh.
        if (m_roundTargetRenderer != null && Application.isPlaying == false)
        {
            m_roundTargetRenderer.RestMesh(this);
        }
    }
}
