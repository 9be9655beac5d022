/*
 * Fills a ranking list with generated entries. Start builds 50 rows, with names numbered 1 to 50
 * and scores falling from 60 to 11, and passes them to ShowRanking. ShowRanking pools
 * UI_StageRanking_ItemUI rows under itemRoot. It maps each score to a battle stage and a star
 * count through battleStageManager, and hides rows beyond the data.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 关卡排行榜UI
/// </summary>
public class UI_StageRankingUI : MonoBehaviour 
{
    /// <summary>
    /// 排名数据
    /// </summary>
    public class RankingData
    {
        public string playerName;//玩家名字
        public int rank;//排名
        public int score;//当前分数
    }

    public BattleStageManager battleStageManager;
    public UI_StageRanking_ItemUI itemUI;
    public Transform itemRoot;

    /// <summary>
    /// itemUI列
    /// </summary>
    private List<UI_StageRanking_ItemUI> itemUIs = new List<UI_StageRanking_ItemUI>();

	// Use this for initialization
	void Start () 
    {
        RankingData[] datas = new RankingData[50];

        for (int i = 0; i < datas.Length; i++)
        {
            RankingData data = new RankingData();
            data.rank = i;
            data.playerName = "匿名用户:" + (i + 1);
            // Row i gets rank i and score 60 - i, so the last of 50 rows scores 11.
            data.score = 60 - i;

            datas[i] = data;
        }

        ShowRanking(datas);
	}

    /// <summary>
    /// 显示排名
    /// </summary>
    private void ShowRanking(RankingData[] rankingDatas)
    {
        // Iterates over the larger of the pool and the data length, so missing rows are created
        // and surplus ones hidden on later calls.
        int counter = itemUIs.Count > rankingDatas.Length ? itemUIs.Count : rankingDatas.Length;
        for (int i = 0; i < counter; i++)
        {
            //生成物体
            if (i >= itemUIs.Count)
            {
                GameObject go = GameObject.Instantiate(itemUI.gameObject, itemRoot);
                UI_StageRanking_ItemUI item = go.GetComponent<UI_StageRanking_ItemUI>();
                itemUIs.Add(item);
            }

            //已经超出排名范围
            if (i >= rankingDatas.Length)
            {
                itemUIs[i].gameObject.SetActive(false);
                continue;
            }

            //获取当前排名在哪个关卡
            int starCount = 0;
            // GetStage maps a score to a stage and returns the star count through the out
            // argument.
            BattleStage.Stage stage = battleStageManager.GetStage(rankingDatas[i].score, out starCount);

            // The row is reactivated because an earlier, shorter call may have hidden it. The
            // array index is passed as the rank, and the item displays it plus one, so the first
            // row reads NO.1.
            itemUIs[i].gameObject.SetActive(true);

            //设置ui数据
            itemUIs[i].SetStage(stage, rankingDatas[i].playerName, i, starCount);
            

        }
    }
	
	
}
