/// <summary>
/// 一局游戏的数据
/// </summary>
public class GamingData
{
    public int gameScore;
    public int fireCount;
    public int starLevel;
    public int curKillCout;
    public int maxKillCount;
    public int roundLeft;
    public int gameTimeLeft;
    public float gameTimeFloatLeft;
    public int rewardCoin;
    public int rewardExp;
    /// <summary>
    /// Shots of both players in the current battle round.
    /// </summary>
    public int setFireCount;
    public int roundCount;
    public ShootingPlayer currentPlayer;
}
