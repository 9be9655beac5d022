/*
 * Writes one live value from GameController.instance into a Text, chosen by infoType. ShowInfo
 * runs once in Start and, unless once is set, again every frame. A label with once set keeps the
 * value it had at start. Nothing is written while no GameController instance exists.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 游戏界面显示数据
/// </summary>
public class UI_ShowGameInfo : MonoBehaviour 
{
    public enum InfoType
    {
        Bullet,//子弹
        Score,//分数
        BestScore,//最高分数
        RoundLeft,//轮数
        TimeLeft,//时间
        TimeFloatLeft,//浮点数显示时间
        RewardCoin, //奖励金币
        KillInfo,//击杀数据
        RewardExp,//奖励经验
    }


    public InfoType infoType = InfoType.Bullet;//信息类型

    public Text text;

    /// <summary>
    /// When true, the label is filled only in Start.
    /// </summary>
    public bool once = false;


	// Use this for initialization
	void Start () 
    {

        ShowInfo();
	}


    void Update()
    {
        if (!once)
        {
            ShowInfo();
        }
    }

    /// <summary>
    /// 显示游戏中的信息
    /// </summary>
    public void ShowInfo()
    {
        if(GameController.instance == null)
        {
            return;
        }

        switch (infoType)
        {
            //子弹剩余情况
            case InfoType.Bullet:
                // Remaining bullets are bulletLimit minus fireCount; a limit of 10 with 3 fired
                // shows 7.
                text.text = (GameController.instance.gameLevel.bulletLimit - GameController.instance.gamingData.fireCount).ToString();
                break;

            //分数
            case InfoType.Score:
                text.text = GameController.instance.gamingData.gameScore.ToString();
                break;

            //最高分数
            case InfoType.BestScore:
                text.text = GameController.instance.gameLevel.bestScore.ToString();
                break;

            //回合次数
            case InfoType.RoundLeft:
                text.text = GameController.instance.gamingData.roundLeft.ToString();
                break;

            //时间
            case InfoType.TimeLeft:
                text.text = GameController.instance.gamingData.gameTimeLeft.ToString();
                break;

            //浮点数时间
            case InfoType.TimeFloatLeft:
                // Formats to two decimals, so 12.3456 shows as 12.35.
                text.text = GameController.instance.gamingData.gameTimeFloatLeft.ToString("0.00");
                break;

            //显示击杀奖励
            case InfoType.RewardCoin:
                text.text = "X" + GameController.instance.gamingData.rewardCoin.ToString();
                break;

            //显示击杀数据
            case InfoType.KillInfo:
                string organName = string.Empty;
                // Without a fixed organ the prefix stays empty. Otherwise the enum name gets a
                // trailing space, so it is kept apart from the kill text that follows.
                if (GameController.instance.gameLevel.killGoalData.isFixedOrgan)
                {
                    organName = GameController.instance.gameLevel.killGoalData.fixedOrgan.ToString();
                    organName += " ";
                }

                // The cases match the name with its trailing space. Head and Lung become localized
                // labels without the space, and any other organ keeps its name plus the space.
                switch (organName)
                {
                    case "Head ":
                        organName = "爆头";
                        break;

                    case "Lung ":
                        organName = "命中肺部";
                        break;
                }

                // For example, 2 of 5 kills with no fixed organ reads as the kill label followed
                // by 2/5.
                text.text = organName + "击杀:" +GameController.instance.gamingData.curKillCout
                        + "/" + GameController.instance.gamingData.maxKillCount;
                break;

            //显示经验奖励
            case InfoType.RewardExp:

                text.text = "X" + GameController.instance.gamingData.rewardExp;

                break;
        }


    }
}
