using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 关卡管理（资源）：按顺序的关卡组
/// </summary>
public class GameLevelManager : ScriptableObject
{
    public List<GameLevelGroup> groups = new List<GameLevelGroup>();

    public int groupCount
    {
        get { return groups.Count; }
    }

    /// <summary>
    /// Null for an index out of range.
    /// </summary>
    public GameLevelGroup GetGroup(int index)
    {
        if (index >= 0 && index < groups.Count)
        {
            return groups[index];
        }
        return null;
    }
}
