/// <summary>
/// 器官类型
/// </summary>
public enum ShootingOrganTargetType
{
    /// <summary>
    /// Head has value 0, so it is the default for unset fields.
    /// </summary>
    Head,
    Neck,
    Heart,
    Lung,
    LeftArm,
    RightArm,
    Body,
    LeftLeg,
    RightLeg,
}
