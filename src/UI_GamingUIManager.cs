/*
 * Switches the in-game screens when a match ends. On Start it subscribes to
 * GameController.instance.onGameStatusChange, and a LevelComplete or LevelLose status hides
 * UI_GameUI and shows the matching result screen. If the controller is missing, the object
 * deactivates itself and never subscribes. For the HEIBAO game type with HBCount under 10, either
 * outcome first sets HbUiManager.Inter.HBUiType to DAYOFGOLD before the screens change.
 */
using UnityEngine;
using System.Collections;


/// <summary>
/// 游戏界面管理器
/// </summary>
public class UI_GamingUIManager : MonoBehaviour 
{
    

	// Use this for initialization
	void Start () 
    {
        // With no controller there is nothing to listen to, so the manager disables its GameObject
        // and returns before subscribing.
        if (GameController.instance == null)
        {
            this.gameObject.SetActive(false);

            Debug.LogError("GameController does not exist!");

            return;
        }
		
        

        //游戏状态的监听
        GameController.instance.onGameStatusChange += OnGameStatusChange;
        
        
	}

    /// <summary>
    /// 游戏状态改变时(游戏结束和胜利游戏界面切换)
    /// </summary>
    /// <param name="changeStatus"></param>
    private void OnGameStatusChange(GameController.GameStatus changeStatus)
    {
        // Any other status falls through the switch and changes no screen.
        switch (changeStatus)
        {
            //游戏胜利
            case GameController.GameStatus.LevelComplete:

                if (ExternalAndroidController.Inter.G_gameType == ExternalAndroidController.GameType.HEIBAO)
                {
                    if (ExternalAndroidController.Inter.HBCount < 10)
                    {
                        HbUiManager.Inter.HBUiType = HbUiManager.HbUiType.DAYOFGOLD;
                    }
                }

                // A win goes through a coroutine so the result screen appears after a delay, while
                // a loss switches screens at once.
                StartCoroutine(LevelComplete());
                break;

            //游戏失败
            case GameController.GameStatus.LevelLose:

                if (ExternalAndroidController.Inter.G_gameType == ExternalAndroidController.GameType.HEIBAO)
                {
                    if (ExternalAndroidController.Inter.HBCount < 10)
                    {
                        HbUiManager.Inter.HBUiType = HbUiManager.HbUiType.DAYOFGOLD;
                    }
                }

                UI_GameUI.instance.Hide();
                UI_LevelLoseUI.instance.Show();
                break;
        }
    }

    /// <summary>
    /// 游戏完成
    /// </summary>
    /// <returns></returns>
    private IEnumerator LevelComplete()
    {

        // The complete screen appears 1.0 s after the win: the game UI hides after 0.4 s, then 0.6
        // s more pass. WaitForSeconds runs on scaled time, so a Time.timeScale of 0 would hold it.
        yield return new WaitForSeconds(0.4f);
        UI_GameUI.instance.Hide();

        yield return new WaitForSeconds(0.6f);
        UI_LevelCompleteUI.instance.Show();
    }
}
