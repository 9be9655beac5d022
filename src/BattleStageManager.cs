using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 段位管理（资源）：按顺序的段位组
/// </summary>
public class BattleStageManager : ScriptableObject
{
    public List<BattleStage> battleStages = new List<BattleStage>();

    /// <summary>
    /// Walks every stage in order, each taking its starCount wins, and returns the one that takes
    /// the last win; starNum is the wins in it. A stage with starCount 0 takes all that remain, and
    /// so does the last stage when the wins go past the end. E.g. stages of 3: 0 wins give the
    /// first with 0, 3 give the first with 3, 4 give the second with 1.
    /// </summary>
    public BattleStage.Stage GetStage(int winCount, out int starNum)
    {
        BattleStage.Stage lastStage = null;
        starNum = winCount;
        for (int i = 0; i < battleStages.Count; i++)
        {
            for (int j = 0; j < battleStages[i].stageCount; j++)
            {
                lastStage = battleStages[i].GetStage(j);
                if (lastStage.starCount <= 0 || starNum <= lastStage.starCount)
                {
                    return lastStage;
                }
                starNum -= lastStage.starCount;
            }
        }
        if (lastStage != null)
        {
            starNum += lastStage.starCount;
        }
        return lastStage;
    }
}
