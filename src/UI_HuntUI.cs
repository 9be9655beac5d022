/*
 * Drives the hunt level-select screen. Show creates or reuses one group button per GameLevelGroup
 * from levelManager, loads every level's saved data and picks a current group and level. It then
 * fills the level grid for that group and the info panel for that level. Clicking a group rebuilds
 * the grid for that group, and clicking a level tile makes that level current and refreshes the
 * info panel. The play button stores the current level in GameController.gameLevelPrefab and loads
 * its scene. Buttons are pooled in groupUIs and levelUIs, so later Show calls only instantiate
 * what is still missing.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 狩猎界面
/// </summary>
public class UI_HuntUI : Cyvotor_ComponentSingletonObject<UI_HuntUI> 
{
    /// <summary>
    /// Source of groups and levels: Show and ShowGroupLevel read groupCount, GetGroup and each
    /// group's levels from it.
    /// </summary>
    public GameLevelManager levelManager;

    [Header("LevelListUI")]
    public Transform groupRoot;
    public Transform levelRoot;
    public Transform comingSoonUI;
    /// <summary>
    /// Templates that Show and ShowGroupLevel clone under groupRoot and levelRoot.
    /// </summary>
    public UI_Hunt_GroupUI groupUI;
    public UI_Hunt_LevelUI levelUI;


    [Header("LevelInfoUI")]
    public GameObject unlockUI;
    public GameObject lockUI;

    public GUI_Button playButton;
    public Text levelText;
    public Text killText;
    public Text lockText;
    public Text[] starTexts;

    public Image groupImage;
    /// <summary>
    /// Indexed by group ID; a group past the end of this array keeps whatever sprite its button
    /// already had.
    /// </summary>
    public Sprite[] groupSprites;

    /// <summary>
    /// 关卡组物体队列
    /// </summary>
    private List<UI_Hunt_GroupUI> groupUIs = new List<UI_Hunt_GroupUI>();

    /// <summary>
    /// 关卡值物体队列
    /// </summary>
    private List<UI_Hunt_LevelUI> levelUIs = new List<UI_Hunt_LevelUI>();

    //当前的组ID
    private int currentGroupID;
    //当前的选择关卡
    private GameLevel currentLevel; 

	// Use this for initialization
	void Start () 
    {
        
        // Bound once in Start; the listener receives the clicked GameObject.
        playButton.SetNewListener(playButton_OnClick);
	}
	
	
    /// <summary>
    /// 显示狩猎界面
    /// </summary>
    public override void Show()
    {
        
        base.Show();

        //读取游戏关卡数据，更新关卡列表UI
        for(int i = 0; i < levelManager.groupCount; i++)
        {
            //--------- 生成关卡组图片物体 ---------
            GameLevelGroup group = levelManager.GetGroup(i);

            // A group button is instantiated only when the pool has no entry at this index yet, so
            // reopening the screen reuses existing buttons.
            if (i >= groupUIs.Count)
            {
                GameObject go = GameObject.Instantiate(groupUI.gameObject, groupRoot);
                UI_Hunt_GroupUI newGroupUI = go.GetComponent<UI_Hunt_GroupUI>();
                groupUIs.Add(newGroupUI);

                newGroupUI.GetComponent<GUI_Button>().SetNewListener(GroupOnClick);
            }

            // The ID is stored on the button so GroupOnClick can tell which group was clicked.
            groupUIs[i].SetGroupID(i);
            if(i < groupSprites.Length)
            {
                groupUIs[i].GetComponent<Image>().sprite = groupSprites[i];
            }
            

            //遍历关卡数据，获得当前关卡ID和是否完成状态
            for(int j = 0; j < group.levelCount; j++)
            {
                GameLevel gameLevel = group.GetLevel(j);

                // Data is loaded before isUnlock is read, so the flag reflects saved progress.
                gameLevel.LoadData();


                // The loop keeps overwriting, so the last unlocked level across all groups wins.
                // For example, if group 0 has levels 0–2 unlocked and group 1 has none, the
                // current pick becomes group 0, level index 2.
                if(gameLevel.isUnlock)
                {
                    currentGroupID = i;
                    currentLevel = gameLevel;
                }

                // Fallback so a level is chosen even when none is unlocked. Because currentLevel
                // persists between Show calls, an earlier choice stays unless an unlocked level
                // overrides it.
                if(currentLevel == null)
                {
                    currentLevel = gameLevel;
                }
            }
        }

        //显示组内的关卡
        ShowGroupLevel(currentGroupID);
        //显示关卡的详细信息
        ShowLevelInfo();
    }

    
    /// <summary>
    /// 组点击
    /// </summary>
    /// <param name="go"></param>
    private void GroupOnClick(GameObject go)
    {
        ShowGroupLevel(go.GetComponent<UI_Hunt_GroupUI>().groupID);
    }

    /// <summary>
    /// 显示组内关卡
    /// </summary>
    /// <param name="groupID"></param>
    private void ShowGroupLevel(int groupID)
    {
        // An out-of-range group leaves the grid unchanged, but the coming-soon entry is still
        // moved.
        if (groupID < levelManager.groupCount)
        {
            GameLevelGroup group = levelManager.GetGroup(groupID);

            // Loops over the larger of the group size and the pool size, so missing tiles get
            // created and surplus ones hidden. For example, a pool of 8 and a group of 5 gives 8
            // passes, and tiles 5–7 are deactivated.
            int counter = group.levelCount > levelUIs.Count ? group.levelCount : levelUIs.Count;

            for (int j = 0; j < counter; j++)
            {
                if (j >= levelUIs.Count)
                {
                    GameObject go = GameObject.Instantiate(levelUI.gameObject, levelRoot);
                    UI_Hunt_LevelUI newLevelUI = go.GetComponent<UI_Hunt_LevelUI>();
                    levelUIs.Add(newLevelUI);

                    newLevelUI.GetComponent<GUI_Button>().SetNewListener(LevelOnClick);

                }

                if (j >= group.levelCount)
                {
                    levelUIs[j].gameObject.SetActive(false);
                }
                else
                {
                    levelUIs[j].SetLevel(group.GetLevel(j));
                    levelUIs[j].gameObject.SetActive(true);
                }
                
            }
        }

        // Keeps the coming-soon entry after every tile, including tiles just instantiated.
        comingSoonUI.SetAsLastSibling();
    }

    /// <summary>
    /// 显示关卡信息
    /// </summary>
    private void ShowLevelInfo()
    {
        // Nothing is shown when Show found no level at all.
        if (currentLevel == null)
        {
            return;
        }

        currentLevel.LoadData();

        //是否已经解锁
        if (currentLevel.isUnlock == true)
        {
            unlockUI.SetActive(true);
            lockUI.SetActive(false);
        }
        else
        {
            unlockUI.SetActive(false);
            lockUI.SetActive(true);

            if (currentLevel.unlockPremise != null)
            {
                // The required level is shown as its levelID plus one, so levelID 0 reads as 1.
                lockText.text = "需要解锁 " + (currentLevel.unlockPremise.levelID + 1) + "th 训练营";
            }
            else
            {
                lockText.text = "没有解锁";
            }
        }

        if (currentLevel.killGoalData.isFixedOrgan)
        {
            string organType = string.Empty;
            // Head and Lung get localized labels; any other organ shows its enum name.
            switch (currentLevel.killGoalData.fixedOrgan.ToString())
            {
                case "Head":
                    organType = "爆头";
                    break;
                case "Lung":
                    organType = "命中肺部";
                    break;
                default:
                    organType = currentLevel.killGoalData.fixedOrgan.ToString();
                    break;
                
            }

            killText.text = organType + "击杀";
        }
        else
        {
            killText.text = "杀";
        }
        
        for (int i = 0; i < starTexts.Length; i++)
        {
            // starTexts[i] shows the score for star i+1, so index 0 holds the one-star threshold.
            starTexts[i].text = currentLevel.GetStarScore(i + 1).ToString();
        }

        levelText.text = "关卡:" + (currentLevel.levelID + 1);

        // The group art updates only when myGroupID falls inside groupSprites.
        if (currentLevel.myGroupID < groupSprites.Length)
        {
            groupImage.sprite = groupSprites[currentLevel.myGroupID];
        }
    }


    /// <summary>
    /// 关卡图标点击
    /// </summary>
    /// <param name="go"></param>
    private void LevelOnClick(GameObject go)
    {
        UI_Hunt_LevelUI levelUI = go.GetComponent<UI_Hunt_LevelUI>();

        // Selecting a tile only changes the info panel; the grid and currentGroupID stay as they
        // are.
        currentLevel = levelUI.level;

        ShowLevelInfo();
        

        
    }

    /// <summary>
    /// 开始游戏
    /// </summary>
    /// <param name="go"></param>
    private void playButton_OnClick(GameObject go)
    {
        if (currentLevel == null)
        {
            return;
        }
        // The chosen level is placed in the static GameController.gameLevelPrefab before the scene
        // load starts.
        GameController.gameLevelPrefab = currentLevel;
        LoadSceneController.LoadScene(currentLevel.loadSceneName);
        
    }
    
    /// <summary>
    /// 隐藏狩猎界面
    /// </summary>
    public override void Hide()
    {
        
        // Only hides through the base class; pooled buttons and currentLevel remain for the next
        // Show.
        base.Hide();
    }
}
