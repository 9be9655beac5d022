using UnityEngine;

/// <summary>
/// 关卡靶标设置：子物体是可射击的靶标，moveTran 是 AI 和它的摄像机瞄准的位置。
/// </summary>
public class ShootingTargetSetting : MonoBehaviour
{
    public Transform moveTran;
}
