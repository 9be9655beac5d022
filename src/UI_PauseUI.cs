/*
 * Pauses the game while its panel is visible: Show sets Time.timeScale to 0 and Hide sets it back
 * to 1. Both buttons call Hide first, so time resumes before the main button loads the main scene
 * through UI_LevelCompleteUI; the restart button only closes the panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;



/// <summary>
/// 暂停界面
/// </summary>
public class UI_PauseUI : Cyvotor_ComponentSingletonObject<UI_PauseUI> 
{
    
    public GUI_Button mainButton;
    public GUI_Button restartButton;

	// Use this for initialization
	void Start () 
    {
        mainButton.SetNewListener(mainButton_OnClick);
        restartButton.SetNewListener(restartButton_OnClick);
        // Hide here also sets timeScale to 1 at startup.
        Hide();
	}

    /// <summary>
    /// 显示
    /// </summary>
    public override void Show()
    {
        base.Show();
        // At a timeScale of 0, scaled-time updates and WaitForSeconds stop until Hide restores 1.
        Time.timeScale = 0;

        // Only the SHENHEBAO game type also calls ObAd when pausing.
        if (ExternalAndroidController.Inter.G_gameType == ExternalAndroidController.GameType.SHENHEBAO)
        {
            ExternalAndroidController.Inter.ObAd();
            Debug.Log("暂停了");
        }
    }

    /// <summary>
    /// 隐藏
    /// </summary>
    public override void Hide()
    {
        base.Hide();
        Time.timeScale = 1;

    }


    /// <summary>
    /// 主界面按钮
    /// </summary>
    /// <param name="go"></param>
    private void mainButton_OnClick(GameObject go)
    {
        Hide();
        UI_LevelCompleteUI.instance.mainButton_OnClick(go);
    }

    /// <summary>
    /// 关闭暂停界面
    /// </summary>
    /// <param name="go"></param>
    private void restartButton_OnClick(GameObject go)
    {

        Hide();
    }
}
