/*
 * A sight item whose lens mesh shows the matching part of ShootingMainCamera's render texture, so
 * the lens looks like a window onto the scene. Start needs ShootingPlayerController.instance; it
 * records the lens mesh's original UVs and its corners in local x/z. Each Update slices the gun
 * camera's frustum at the lens's depth and finds where the lens's lower-left corner and size fall
 * inside that slice. It then rewrites the UVs as an offset and a scale of the originals.
 * LateUpdate binds the current texture to the lens material.
 */
using UnityEngine;
/// <summary>
/// 射击游戏镜片
/// </summary>
public class ShootingRedDot : ShootingItem
{
    /// <summary>
    /// 镜片渲染
    /// </summary>
    [Header("RedDotSetting")]
    public MeshRenderer lens;
    public MeshRenderer lensMast;
    public ShootingPropertyValue zoom = new ShootingPropertyValue();
    /// <summary>
    /// 枪镜头
    /// </summary>
    private Camera gunCamera;
    /// <summary>
    /// 镜头渲染纹理
    /// </summary>
    private RenderTexture rt;

    /// <summary>
    /// UV 绘制效果区域 
    /// </summary>
    private MeshFilter meshFilter;
    /// <summary>
    /// 初始化网格uv
    /// </summary>
    private Vector2[] uvs;
    /// <summary>
    /// 镜子平面左上角顶点
    /// </summary>
    private Vector3 upLeftPoint;
    /// <summary>
    /// 镜子平面右上角顶点
    /// </summary>
    private Vector3 upRightPoint;
    /// <summary>
    /// 镜子平面左下角顶点
    /// </summary>
    private Vector3 downLeftPoint;
    private float m_uSize;
    public float uSize
    {
        get { return m_uSize; }
    }
    private float m_vSize;
    public float vSize
    {
        get { return m_vSize; }
    }

    void Start()
    {
        gunCamera = ShootingPlayerController.instance.gunCamera;

        meshFilter = lens.GetComponent<MeshFilter>();
        uvs = meshFilter.mesh.uv;

        // The extremes start at 0, so the corners always span the local origin; x maps to U and z
        // maps to V.
        float minX = 0;
        float minY = 0;
        float maxX = 0;
        float maxY = 0;

        //获取最小顶点和最大顶点
        for (int i = 0; i < meshFilter.mesh.vertices.Length; i++)
        {
            Vector3 point = meshFilter.mesh.vertices[i];
            if (point.x < minX)
            {
                minX = point.x;
            }
            if (point.x > maxX)
            {
                maxX = point.x;
            }
            if (point.z < minY)
            {
                minY = point.z;
            }
            if (point.z > maxY)
            {
                maxY = point.z;
            }
        }
        upLeftPoint = new Vector3(minX, 0, maxY);
        upRightPoint = new Vector3(maxX, 0, maxY);
        downLeftPoint = new Vector3(minX, 0, minY);
    }

    void Update()
    {
        //计算与视锥体中线的垂直距离
        float angle = Vector3.Angle(lens.transform.position - gunCamera.transform.position, gunCamera.transform.forward);
        // Depth of the lens along the camera's forward axis: distance times the cosine of the
        // angle, for example 2 units at 30° gives about 1.73.
        float dis = Mathf.Cos(angle * Mathf.Deg2Rad) * (lens.transform.position - gunCamera.transform.position).magnitude;

        // As used below, corners[2] is the slice's lower-left, corners[3] its lower-right and
        // corners[1] its upper-right.
        Vector3[] corners = Cyvotor_Tools.GetCorners(gunCamera, dis);

        //绘制视锥体在镜片平面上的范围
        Debug.DrawLine(corners[0], corners[1], Color.yellow);
        Debug.DrawLine(corners[1], corners[3], Color.yellow);
        Debug.DrawLine(corners[3], corners[2], Color.yellow);
        Debug.DrawLine(corners[2], corners[0], Color.yellow);
        Vector3 upLeft = lens.transform.TransformPoint(upLeftPoint);
        Vector3 upRight = lens.transform.TransformPoint(upRightPoint);
        Vector3 downLeftPoint = lens.transform.TransformPoint(this.downLeftPoint);


        //获取UV 水平分量
        Vector3 DownLeftPointOnXAxis = downLeftPoint - corners[2];
        Vector3 DownRightPointOnXAxis = corners[3] - corners[2];
        // The lower-left lens corner's offset from corners[2], projected onto the bottom edge,
        // becomes a fraction of that edge; for example, 0.3 along a 1.2-wide slice gives u 0.25.
        var ru = Mathf.Cos(Vector3.Angle(DownLeftPointOnXAxis, DownRightPointOnXAxis) * Mathf.Deg2Rad) * Vector3.Distance(downLeftPoint, corners[2]);
        var u = ru / Vector3.Distance(corners[3], corners[2]);

        //获取UV 垂直分量
        ru = Mathf.Sin(Vector3.Angle(DownLeftPointOnXAxis, DownRightPointOnXAxis) * Mathf.Deg2Rad) * Vector3.Distance(downLeftPoint, corners[2]);
        // The sine of the same angle gives the perpendicular offset, which is divided by the slice
        // height to give v.
        var v = ru / Vector3.Distance(corners[1], corners[3]);

        //获取UV 长宽比重
        m_uSize = (Vector3.Distance(upRight, upLeft) / Vector3.Distance(corners[3], corners[2]));
        // The lens's width and height as fractions of the slice; a 0.12-wide lens over a 1.2-wide
        // slice samples a tenth of the texture.
        m_vSize = (Vector3.Distance(upLeft, downLeftPoint) / Vector3.Distance(corners[1], corners[3]));

        //计算UV
        Vector2[] uv = new Vector2[uvs.Length];
        for (int i = 0; i < uvs.Length; i++)
        {
            Vector2 uuv = uvs[i];
            if (ShootingPlayerController.instance.isAIControl == false)
            {
                // The original 0..1 UVs are scaled to the lens's share and shifted to its offset.
                uv[i] = new Vector2(u + (uuv.x * uSize), v + (uuv.y * vSize));
            }
            else
            {
                // Under AI control the same scale is centred instead, so uSize 0.1 gives U from
                // 0.45 to 0.55.
                uv[i] = new Vector2(uuv.x * uSize + 0.5f * (1 - uSize), uuv.y * vSize + 0.5f * (1 - vSize));
            }
        }
        meshFilter.mesh.uv = uv;
    }

    private void LateUpdate()
    {
        // Reassigned every frame because ShootingMainCamera replaces its texture on resize;
        // sharedMaterial changes every renderer that shares it.
        lens.sharedMaterial.mainTexture = ShootingMainCamera.inter.renderTexture;
    }
    void OnTransformChildrenChanged()
    {
        Cyvotor_Tools.SetLayer(gameObject, 8);
    }
}
