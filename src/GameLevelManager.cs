/*
 * An asset listing level groups in order; GetGroup throws for an index outside 0 to groupCount -
 * 1.
 */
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

    public GameLevelGroup GetGroup(int index)
    {
        return groups[index];
    }
}
