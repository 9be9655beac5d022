/*
 * Shows the level-failed panel, plays loseAudio and toggles gameOverUI from the watchVideo flag.
 * The main and restart buttons delegate to UI_LevelCompleteUI. While watchVideo is false, the
 * video button calls ExternalAndroidController.Inter.ObAd and then grants the reward at once. The
 * reward takes two off fireCount, returns the status to Gaming, re-enables and resets the player,
 * and swaps this panel for the game UI. watchVideo becomes true after a reward or when the level's
 * goal is Kill, and nothing here clears it.
 */
using UnityEngine;

/// <summary>
/// 游戏失败界面
/// </summary>
public class UI_LevelLoseUI : Cyvotor_ComponentSingletonObject<UI_LevelLoseUI> 
{
    public GameObject gameOverUI;
    public GUI_Button mainButton;
    public GUI_Button restartButton;
    public GUI_Button watchVideoButton;
    public Cyvotor_AudioSetting loseAudio;//失败声音

    private bool watchVideo = false;
	// Use this for initialization
	void Start () 
    {
        mainButton.SetNewListener(mainButton_OnClick);
        restartButton.SetNewListener(restartButton_OnClick);
        watchVideoButton.SetNewListener(watchVideoButton_OnClick);
        // Listeners are bound before Hide, so they are already in place when the panel is first
        // shown.
        Hide();
		
	}

    public override void Show()
    {
        base.Show();

        Cyvotor_AudioManager.inter.Play(loseAudio);


        // Kill goals set the flag that both shows gameOverUI and blocks the video reward.
        if (GameController.instance.gameLevel.goalType == ShootingGameGoalType.Kill)
        {
            watchVideo = true;
        }

        if(!watchVideo)
        {
            gameOverUI.SetActive(false);
        }
        else
        {
            gameOverUI.SetActive(true);
        }
    }

    /// <summary>
    /// 点击界面主要按钮
    /// </summary>
    /// <param name="go"></param>
    private void mainButton_OnClick(GameObject go)
    {
        UI_LevelCompleteUI.instance.mainButton_OnClick(go);
    }

    /// <summary>
    /// 重新开始关卡
    /// </summary>
    /// <param name="go"></param>
    private void restartButton_OnClick(GameObject go)
    {
        UI_LevelCompleteUI.instance.restartButton_OnClick(go);
    }

    private void watchVideoButton_OnClick(GameObject go)
    {
        // Once the flag is set, further clicks do nothing.
        if (watchVideo)
        {
            return;
        }
        ExternalAndroidController.Inter.ObAd();
        RewardedVideo();
    }

    /// <summary>
    /// 奖励视频
    /// </summary>
    private void RewardedVideo()
    {
        GetReward();
    }

    /// <summary>
    /// 实际奖励
    /// </summary>
    private void GetReward()
    {
        // Remaining bullets are bulletLimit minus fireCount, so this adds two. For example, a
        // limit of 10 with 10 fired becomes 2 left.
        GameController.instance.gamingData.fireCount -= 2;

        GameController.instance.gameStatus = GameController.GameStatus.Gaming;
        ShootingPlayerController.instance.enabled = true;
        ShootingPlayerController.instance.ResetPlayer();

        UI_GameUI.instance.Show();

        Hide();
        watchVideo = true;
    }
}
