using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 关卡排行榜 Item
/// </summary>
public class UI_StageRanking_ItemUI : MonoBehaviour 
{
    public Text rankText;
    public Text nameText;
    public Text stageText;
    public Text starCountText;

    /// <summary>
    /// 设置ui数据
    /// </summary>
    /// <param name="setStage"></param>
    /// <param name="playerName"></param>
    /// <param name="rank"></param>
    /// <param name="starCount"></param>
    public void SetStage(BattleStage.Stage setStage, string playerName, int rank, int starCount)
    {
        // Rank is zero-based, so rank 0 shows NO.1.
        rankText.text = "NO." + (rank + 1);
        nameText.text = playerName;
        stageText.text = setStage.name;

        // The star count is filled in by the stage lookup in UI_StageRankingUI.
        starCountText.text = "X" + starCount;
    }
}
