using UnityEngine;

/// <summary>
/// 玩家数据：金币、等级经验、对战胜场，都保存在 PlayerPrefs。
/// </summary>
public class PlayerDataManager
{
    private static PlayerDataManager m_inter;
    public static PlayerDataManager inter
    {
        get
        {
            if (m_inter == null)
            {
                m_inter = new PlayerDataManager();
            }
            return m_inter;
        }
    }

    private PlayerNewDayData m_playerNewDayData = new PlayerNewDayData();

    public int gold
    {
        get { return PlayerPrefs.GetInt("PlayerGold"); }
        set { PlayerPrefs.SetInt("PlayerGold", value); }
    }

    /// <summary>
    /// {level (zero based), exp, exp needed for the next level}.
    /// </summary>
    public int[] playerLevelData
    {
        get
        {
            int level = PlayerPrefs.GetInt("PlayerLevel");
            return new int[] { level, PlayerPrefs.GetInt("PlayerExp"), GetLevelUpExp(level) };
        }
    }

    public int winCount
    {
        get { return PlayerPrefs.GetInt("BattleWinCount"); }
        set { PlayerPrefs.SetInt("BattleWinCount", value); }
    }

    /// <summary>
    /// The win count the battle lobby showed last.
    /// </summary>
    public int preWinCount
    {
        get { return PlayerPrefs.GetInt("BattlePreWinCount"); }
        set { PlayerPrefs.SetInt("BattlePreWinCount", value); }
    }

    /// <summary>
    /// Read again on every get.
    /// </summary>
    public PlayerNewDayData playerNewDayData
    {
        get
        {
            m_playerNewDayData.Load();
            return m_playerNewDayData;
        }
    }

    /// <summary>
    /// 增加经验：够了就升级，多出的经验带到下一级。
    /// </summary>
    public void AddExp(int exp)
    {
        int level = PlayerPrefs.GetInt("PlayerLevel");
        int curExp = PlayerPrefs.GetInt("PlayerExp") + exp;
        while (curExp >= GetLevelUpExp(level))
        {
            curExp -= GetLevelUpExp(level);
            level++;
        }
        PlayerPrefs.SetInt("PlayerLevel", level);
        PlayerPrefs.SetInt("PlayerExp", curExp);
    }

    /// <summary>
    /// Level 0 needs 100 exp, level 1 needs 200, and so on.
    /// </summary>
    private int GetLevelUpExp(int level)
    {
        return 100 * (level + 1);
    }
}
