/*
 * Reads today's per-reward video counts from PlayerPrefs.
 */
using UnityEngine;

/// <summary>
/// 每日数据：今天看视频领取各奖励的次数；键带日期，新的一天从 0 开始。
/// </summary>
public class PlayerNewDayData
{
    public int videoGetGold;
    public int videoGetDiamond;
    public int videoGetMoves;
    public int videoGetEnergy;

    public void Load()
    {
        // Keys end in today's local date as year, month and day digits, so on a new day they are
        // unwritten and Load gives 0.
        string day = System.DateTime.Today.ToString("yyyyMMdd");
        videoGetGold = PlayerPrefs.GetInt("VideoGetGold" + day);
        videoGetDiamond = PlayerPrefs.GetInt("VideoGetDiamond" + day);
        videoGetMoves = PlayerPrefs.GetInt("VideoGetMoves" + day);
        videoGetEnergy = PlayerPrefs.GetInt("VideoGetEnergy" + day);
    }
}
