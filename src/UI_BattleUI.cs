/*
 * Drives a simulated matchmaking sequence and shows the player's current stage. A click on the
 * battle button stores the level and sets Login. Update then advances one state per frame through
 * Connected to MatchPlayer, waits there a random one to six seconds while showing elapsed time,
 * and holds Matched for one second. It then passes InitData to LoadScene, which loads the level's
 * scene. SetStatus records when each state began, and Update measures every wait from that time.
 * Start fills the stage badge with stars from the win counts in PlayerDataManager.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class UI_BattleUI : Cyvotor_ComponentSingletonObject<UI_BattleUI>
{
    public enum BattleStatus
    {
        Wait,
        Login,
        Connected,
        MatchPlayer,
        Matched,
        InitData,
        LoadScene,
    }

    public GameLevelManager levelManager;
    public UI_Battle_MatchPlayerUI matchUI;

    public GUI_Button cancelConnectButton;
    public GUI_Button battleButton;

    public BattleStageManager battleStageManager;
    public Image stageImage;
    public Text starCountText;
    public GameObject star;
    public Transform starRoot;
    public Text stageName;

    public BattleStatus status;
    public GameLevel gameLevel;

    float matchTime;
    float statusChangeTiemNote;
    private List<GameObject> stars = new List<GameObject>();
    private float waitMatchTime = 1;

    /// <summary>
    /// Applies the entry effects of the new state: MatchPlayer shows the match panel, picks the
    /// wait and creates the local player, and Matched creates the opponent. status is assigned
    /// last, after those effects.
    /// </summary>
    void SetStatus(BattleStatus setStatus)
    {
        statusChangeTiemNote = Time.time;

        switch (setStatus)
        {
            case BattleStatus.Wait:
                break;
            case BattleStatus.Login:
                break;
            case BattleStatus.MatchPlayer:
                matchUI.gameObject.SetActive(true);
                matchUI.Matching();
                // Random.Range with floats can return any value from 1 to 6 seconds inclusive.
                waitMatchTime = UnityEngine.Random.Range(1.0f, 6.0f);

                //生成自己的数据
                ShootingPlayer mPlayerData = new ShootingPlayer();
                mPlayerData.SetRandomName();
                GameController.mPlayer = mPlayerData;
                matchUI.SetMPlayerData(mPlayerData);
                break;
            case BattleStatus.Matched:
                //生成对手的数据
                ShootingPlayer oPlayerData = new ShootingPlayer();
                oPlayerData.SetRandomName();
                GameController.oPlayer = oPlayerData;
                matchUI.SetOPlayerData(oPlayerData);
                //让UI进行匹配的动画，然后延迟进行拍摄数据的初始化
                matchUI.Matched();
                break;
            case BattleStatus.InitData:
                break;
            case BattleStatus.LoadScene:
                UnityEngine.SceneManagement.SceneManager.LoadScene(gameLevel.loadSceneName);
                break;
        }
        status = setStatus;
    }

    // Use this for initialization
    void Start()
    {
        // The template star itself is reused as star 0; extra stars are cloned under starRoot only
        // when the stage needs more.
        stars.Add(star);

        cancelConnectButton.SetNewListener(cancelConnectButton_OnClick);
        battleButton.SetNewListener(BattleButton_OnClick);

        int preStageWinCount = PlayerDataManager.inter.preWinCount;
        int stageWinCount = PlayerDataManager.inter.winCount;

        int starNum = 0;
        BattleStage.Stage stage = battleStageManager.GetStage(stageWinCount, out starNum);

        stageImage.sprite = stage.icon;
        stageName.text = stage.name;

        // Stages with a star count show that many stars, with the first starNum lit and the rest
        // grayed: with 3 stars and starNum 2, stars 0 and 1 are lit and star 2 is gray. Stages
        // without a star count show a counter such as X5 instead.
        if (stage.starCount > 0)
        {
            starCountText.gameObject.SetActive(false);
            for (int i = 0; i < stage.starCount; i++)
            {
                if (i >= stars.Count)
                {
                    stars.Add(GameObject.Instantiate(star, starRoot));
                }

                if (i < starNum)
                {
                    stars[i].GetComponent<GUI_Materials>().CancelGrayShader();
                }
                else
                {
                    stars[i].GetComponent<GUI_Materials>().SetGrayShader();
                }
            }
        }
        else
        {
            starCountText.gameObject.SetActive(true);
            starCountText.text = "X" + starNum;
        }

        // Stores the current win count as preWinCount, so the next Start sees no change.
        if (preStageWinCount != stageWinCount)
        {
            PlayerDataManager.inter.preWinCount = stageWinCount;

            int preStar = 0;
            battleStageManager.GetStage(preStageWinCount, out preStar);
        }
    }

    // Update is called once per frame
    void Update()
    {
        switch (status)
        {
            case BattleStatus.Wait:
                break;
            case BattleStatus.Login:
                SetStatus(BattleStatus.Connected);
                matchUI.gameObject.SetActive(true);
                break;
            case BattleStatus.Connected:
                SetStatus(BattleStatus.MatchPlayer);
                break;
            case BattleStatus.MatchPlayer:
                // Example: with waitMatchTime 3.4 the panel shows 0, 1, 2 and 3 seconds, and the
                // state changes once 3.4 seconds have passed.
                matchTime = Time.time - statusChangeTiemNote;
                if (Time.time - statusChangeTiemNote >= waitMatchTime)
                {
                    SetStatus(BattleStatus.Matched);
                }
                matchUI.SetMatchTime((int)matchTime);
                break;
            case BattleStatus.Matched:
                if (Time.time - statusChangeTiemNote >= 1)
                {
                    SetStatus(BattleStatus.InitData);
                }
                break;
            case BattleStatus.InitData:
                SetStatus(BattleStatus.LoadScene);
                break;
            case BattleStatus.LoadScene:
                break;
        }
    }

    void BattleButton_OnClick(GameObject go)
    {
        // Matching does not start without network reachability; only a log message is written.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("The network is not available,Please check your network settings！");
            
            return;
        }

        // The level is stored for the loaded scene before the sequence starts.
        GameController.gameLevelPrefab = gameLevel;
        SetStatus(BattleStatus.Login);
    }

    void LevelIcon_OnClick(GameObject go)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("The network is not available,Please check your network settings！");
           
         
            return;
        }

        SetStatus(BattleStatus.Login);
    }

    void cancelConnectButton_OnClick(GameObject go)
    {
        // Wait has no Update work, so this stops the sequence wherever it was.
        SetStatus(BattleStatus.Wait);
    }

    public override void Hide()
    {
        base.Hide();

        matchUI.gameObject.SetActive(false);
    }
}
