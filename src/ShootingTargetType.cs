/// <summary>
/// 靶标类型：环靶、网格（固定分）、器官
/// </summary>
public enum ShootingTargetType
{
    Ring,
    Mesh,
    Organs,
}
