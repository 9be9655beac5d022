/// <summary>
/// 击杀目标：击杀数量，是否必须命中指定器官
/// </summary>
[System.Serializable]
public class KillGoalData
{
    public int killCount;
    public bool isFixedOrgan;
    /// <summary>
    /// Defaults to Head, the first ShootingOrganTargetType value.
    /// </summary>
    public ShootingOrganTargetType fixedOrgan;
}
