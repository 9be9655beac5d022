/// <summary>
/// 操作方式：触摸、按钮
/// </summary>
public enum GameOperatingType
{
    Touch,
    Button,
}
