/*
 * Each frame shows how many rewarded videos remain today for one reward kind and the amount one
 * view grants. The remainder is 10 minus the day's count from
 * PlayerDataManager.inter.playerNewDayData, so 3 gold views leave 7. Gold grants 100 and the other
 * kinds 1.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 显示视频奖的数据
/// </summary>
public class UI_ShowVideoBounsInfo : MonoBehaviour 
{
    public enum ShowType
    {
        Gold, //金币视频剩余次数
        Diamond, //钻石视频剩余次数
        Moves, //步数视频剩余次数
        Energy //玩法体力视频剩余次数
    }


    public Text countText;//观看广告总次数文本
    public ShowType showType = ShowType.Diamond;

    public Text getCountText;

    void Update()
    {
        int leftCount = 0;
        int bouns = 0;
        switch (showType)
        {
            case ShowType.Gold:
                leftCount = 10 - PlayerDataManager.inter.playerNewDayData.videoGetGold;
                bouns = 100;
                break;

            case ShowType.Diamond:
                leftCount = 10 - PlayerDataManager.inter.playerNewDayData.videoGetDiamond;
                bouns = 1;
                break;

            case ShowType.Moves:
                leftCount = 10 - PlayerDataManager.inter.playerNewDayData.videoGetMoves;
                bouns = 1;
                break;

            case ShowType.Energy:
                leftCount = 10 - PlayerDataManager.inter.playerNewDayData.videoGetEnergy;
                bouns = 1;
                break;
        }

        // countText may be left unassigned, but getCountText is written on every frame and must be
        // set.
        if (countText != null)
        {
            countText.text = leftCount.ToString();
        }

        getCountText.text = "X" + bouns;
    }
}
