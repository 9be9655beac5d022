/// <summary>
/// 关卡限制：子弹数、时间
/// </summary>
public enum ShootingGameLimitType
{
    Bullet,
    Time,
}
