using System.Collections.Generic;

/// <summary>
/// 关卡组
/// </summary>
[System.Serializable]
public class GameLevelGroup
{
    public List<GameLevel> levels = new List<GameLevel>();

    public int levelCount
    {
        get { return levels.Count; }
    }

    /// <summary>
    /// Null for an index out of range.
    /// </summary>
    public GameLevel GetLevel(int index)
    {
        if (index >= 0 && index < levels.Count)
        {
            return levels[index];
        }
        return null;
    }
}
