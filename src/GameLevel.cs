using UnityEngine;

/// <summary>
/// 关卡（预制体）：规则、星级分数和解锁条件；子物体是关卡的靶标、动物和区域。
/// </summary>
public class GameLevel : MonoBehaviour
{
    [Header("Level")]
    public int levelID;
    public int myGroupID;
    public ShootingGameMode gameMode;
    public ShootingGameLimitType limitType;
    public ShootingGameGoalType goalType;
    public int bulletLimit;
    public float timeLimit;

    [Header("Wind")]
    public bool haveWind;
    public float maxWindIntensity;

    [Header("Goal")]
    public int[] starScores = new int[3];
    public KillGoalData killGoalData = new KillGoalData();

    [Header("Flow")]
    public string loadSceneName;
    public GameLevel unlockPremise;
    public GameLevel nextLevel;

    private int m_starCount;
    private int m_bestScore;

    public int starCount
    {
        get { return m_starCount; }
    }

    public int bestScore
    {
        get { return m_bestScore; }
    }

    /// <summary>
    /// Unlocked when there is no premise or the premise has a saved star.
    /// </summary>
    public bool isUnlock
    {
        get
        {
            if (unlockPremise == null)
            {
                return true;
            }
            unlockPremise.LoadData();
            return unlockPremise.starCount > 0;
        }
    }

    /// <summary>
    /// Made from the goal type, group and level id, so a prefab and its clone share it.
    /// </summary>
    private string saveKey
    {
        get { return "GameLevel" + goalType + "_" + myGroupID + "_" + levelID; }
    }

    public void LoadData()
    {
        m_starCount = PlayerPrefs.GetInt(saveKey + "_Star");
        m_bestScore = PlayerPrefs.GetInt(saveKey + "_Score");
    }

    /// <summary>
    /// 保存：星级和分数各自只保留最好的
    /// </summary>
    public void SaveData(int star, int score)
    {
        LoadData();
        m_starCount = Mathf.Max(m_starCount, star);
        m_bestScore = Mathf.Max(m_bestScore, score);
        PlayerPrefs.SetInt(saveKey + "_Star", m_starCount);
        PlayerPrefs.SetInt(saveKey + "_Score", m_bestScore);
    }

    /// <summary>
    /// Score needed for 1 to 3 stars.
    /// </summary>
    public int GetStarScore(int star)
    {
        return starScores[star - 1];
    }

    public GameLevel GetNextLevel()
    {
        return nextLevel != null ? nextLevel : this;
    }
}
