/// <summary>
/// 关卡目标：分数、击杀
/// </summary>
public enum ShootingGameGoalType
{
    Score,
    Kill,
}
