/*
 * Shows the level-complete panel and hosts navigation that other panels share. Show reads
 * GameController.instance.gameLevel and gamingData to choose between the Levels layout with a star
 * icon and the Battle layout, writes the score or kill text, and plays completeAudio. Each button
 * loads a scene: main loads a fixed scene name, restart loads the current level's scene, and next
 * loads the level from GetNextLevel after storing it in GameController.gameLevelPrefab.
 * UI_LevelLoseUI and UI_PauseUI call mainButton_OnClick and restartButton_OnClick directly.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// 游戏完成界面
/// </summary>
public class UI_LevelCompleteUI : Cyvotor_ComponentSingletonObject<UI_LevelCompleteUI> 
{
    public Text scoreText;
    public Image starLevelImage;
    public GUI_Button mainButton;//主界面按钮
    public GUI_Button restartButton;//重新开始关卡按钮
    public GUI_Button nextButton;//下一关按钮
    public GameObject gameLevelUI;
    public GameObject battleUI;
    public Sprite[] starLevelIcon;

    public Cyvotor_AudioSetting completeAudio;//成功音效

    // Use this for initialization
    void Start()
    {
        // Starts hidden, so the panel appears only when Show is called.
        Hide();
        mainButton.SetNewListener(mainButton_OnClick);
        restartButton.SetNewListener(restartButton_OnClick);
        nextButton.SetNewListener(nextButton_OnClick);
    }

    /// <summary>
    /// 显示
    /// </summary>
    public override void Show() 
    {
        base.Show();

        //游戏关卡模式
        switch (GameController.instance.gameLevel.gameMode)
        {
            case ShootingGameMode.Levels:


                gameLevelUI.SetActive(true);
                battleUI.SetActive(false);
                restartButton.gameObject.SetActive(true);
                nextButton.gameObject.SetActive(true);


                //显示获取到的关卡星星数
                Debug.Log("Star:" + GameController.instance.gamingData.starLevel);
                // starLevel counts from 1, so 3 stars maps to starLevelIcon[2]. A value of 0, or
                // one past the array length, leaves the sprite unchanged.
                int levelIndex = GameController.instance.gamingData.starLevel - 1;
                if (levelIndex < starLevelIcon.Length && levelIndex >= 0)
                {
                    starLevelImage.sprite = starLevelIcon[levelIndex];
                }
                
                break;

            case ShootingGameMode.Battle:

                gameLevelUI.SetActive(false);
                battleUI.SetActive(true);
                restartButton.gameObject.SetActive(false);
                nextButton.gameObject.SetActive(false);

                // Battle results are drawn by the UI_Game_BattleCompleteUI on battleUI.
                battleUI.GetComponent<UI_Game_BattleCompleteUI>().Show();
                break;
        }
        

        //当前游戏目的
        switch (GameController.instance.gameLevel.goalType)
        {
            case ShootingGameGoalType.Score:
                // Shows the score against the three-star threshold, for example 85/120.
                scoreText.text = GameController.instance.gamingData.gameScore + "/" + GameController.instance.gameLevel.GetStarScore(3);
                break;
            case ShootingGameGoalType.Kill:
                // Kill goals hide the next button after the mode switch above has run, overriding
                // the Levels case that turned it on.
                nextButton.gameObject.SetActive(false);
                scoreText.text = "击杀:" + GameController.instance.gamingData.curKillCout
                    +"/"+ GameController.instance.gamingData.maxKillCount;
                break;
        }

        //播放成功声音
        Cyvotor_AudioManager.inter.Play(completeAudio);
        
    }


    /// <summary>
    /// 主界面按钮点击事件
    /// </summary>
    /// <param name="go"></param>
    public void mainButton_OnClick(GameObject go)
    {
        // Loading by name requires a scene called Level in the build settings.
        SceneManager.LoadScene("Level");//以文件名来读取场景
    }

    /// <summary>
    /// 重新开始关卡
    /// </summary>
    /// <param name="go"></param>
    public void restartButton_OnClick(GameObject go)
    {
        // Reloads the current level's scene through the same GameController.instance.gameLevel.
        SceneManager.LoadScene(GameController.instance.gameLevel.loadSceneName);
        
    }

    /// <summary>
    /// 下一关按钮
    /// </summary>
    /// <param name="go"></param>
    private void nextButton_OnClick(GameObject go)
    {
        GameLevel gameLevel = GameController.instance.gameLevel.GetNextLevel();

        // Stored in the same static field the hunt screen fills before its scene load.
        GameController.gameLevelPrefab = gameLevel;

        SceneManager.LoadScene(gameLevel.loadSceneName);
    }
    
}
