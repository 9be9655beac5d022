using UnityEngine;

/// <summary>
/// 小工具
/// </summary>
public static class Cyvotor_Tools
{
    /// <summary>
    /// World corners of the camera's view cut at distance ahead: 0 upper left, 1 upper right,
    /// 2 lower left, 3 lower right.
    /// </summary>
    public static Vector3[] GetCorners(Camera camera, float distance)
    {
        Transform tran = camera.transform;
        float halfHeight = distance * Mathf.Tan(camera.fieldOfView * 0.5f * Mathf.Deg2Rad);
        Vector3 up = tran.up * halfHeight;
        Vector3 right = tran.right * halfHeight * camera.aspect;
        Vector3 center = tran.position + tran.forward * distance;
        return new Vector3[] { center + up - right, center + up + right, center - up - right, center - up + right };
    }

    /// <summary>
    /// 设置物体及其所有子物体的层
    /// </summary>
    public static void SetLayer(GameObject go, int layer)
    {
        go.layer = layer;
        for (int i = 0; i < go.transform.childCount; i++)
        {
            SetLayer(go.transform.GetChild(i).gameObject, layer);
        }
    }

    /// <summary>
    /// 3 parts give "hh:mm:ss"; otherwise "mm:ss" with all the minutes.
    /// </summary>
    public static string TimeString(int seconds, int parts)
    {
        string secondString = (seconds % 60).ToString("00");
        if (parts >= 3)
        {
            return (seconds / 3600).ToString("00") + ":" + (seconds / 60 % 60).ToString("00") + ":" + secondString;
        }
        return (seconds / 60).ToString("00") + ":" + secondString;
    }
}
