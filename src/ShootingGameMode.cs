/// <summary>
/// 游戏模式：关卡、对战
/// </summary>
public enum ShootingGameMode
{
    Levels,
    Battle,
}
