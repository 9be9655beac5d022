using UnityEngine;

/// <summary>
/// 风：方向和强度
/// </summary>
public class ShootingWind
{
    public Vector3 direction;
    public float intensity;
}
