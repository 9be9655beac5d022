/*
 * An ordered, serializable list of levels; GetLevel indexes it directly, so an index outside 0 to
 * levelCount - 1 throws.
 */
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

    public GameLevel GetLevel(int index)
    {
        return levels[index];
    }
}
