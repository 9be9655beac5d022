using UnityEngine;
using UnityEngine.UI;



/// <summary>
/// 主界面上方顶部
/// </summary>
public class UI_MainTopUI : MonoBehaviour 
{

    public Text goldText;//金币文本
    public Text levelText;//等级
    public Text expText;//经验文本
    public Slider expScrollbar;//经验条
    public GUI_Button moreCoinButton;//商店按钮

    public GUI_Button settingButton;//设置按钮

    //按钮标签组
    public UI_ButtonTabGroup buttonGroup;

	

    /// <summary>
    /// Coins, level and experience are read from PlayerDataManager every frame so changes show at
    /// once.
    /// </summary>
    void Update()
    {
        //金币
        goldText.text = PlayerDataManager.inter.gold.ToString();

        //等级
        int[] levelData = PlayerDataManager.inter.playerLevelData;
        // Index 0 is the zero-based level, shown plus one; index 1 is current experience and index
        // 2 is the amount needed.
        levelText.text = (levelData[0] + 1).ToString();

        //经验
        expText.text = levelData[1] + "/" + levelData[2];
        // The float cast keeps the ratio from truncating: 30 of 120 gives 0.25.
        expScrollbar.value = ((float)levelData[1]) / levelData[2];


        //不停的监听按钮事件
        moreCoinButton.SetNewListener(moreCoinButton_OnClick);
        settingButton.SetNewListener(settingButton_OnClick);
    }

    /// <summary>
    /// 商店按钮
    /// </summary>
    /// <param name="go"></param>
    private void moreCoinButton_OnClick(GameObject go)
    {
        //商店ui
        buttonGroup.ShowUI(UI_ButtonTab.UIType.Store);
    }

    /// <summary>
    /// 设置按钮
    /// </summary>
    /// <param name="go"></param>
    private void settingButton_OnClick(GameObject go)
    {
        UI_GameSettingUI.instance.Show();
    }
}
