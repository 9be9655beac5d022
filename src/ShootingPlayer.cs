using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 对战玩家：名字和每回合的数据
/// </summary>
public class ShootingPlayer
{
    public class RoundData
    {
        public int score;
        public bool isWin;
    }

    public string playerName;
    private Dictionary<int, RoundData> m_roundDatas = new Dictionary<int, RoundData>();

    public void SetRandomName()
    {
        playerName = "Player" + Random.Range(10000, 100000);
    }

    /// <summary>
    /// Null when the round has no data yet.
    /// </summary>
    public RoundData GetRoundData(int round)
    {
        RoundData roundData;
        m_roundDatas.TryGetValue(round, out roundData);
        return roundData;
    }

    /// <summary>
    /// Adds to the round's score, creating the round's data first if needed.
    /// </summary>
    public void AddRoundScore(int round, int score)
    {
        RoundData roundData = GetRoundData(round);
        if (roundData == null)
        {
            roundData = new RoundData();
            m_roundDatas.Add(round, roundData);
        }
        roundData.score += score;
    }
}
