/*
 * Builds the level selection screen: one page of level icons for each level group, plus an info
 * panel for the chosen level and a play button. Awake sizes the scroll pages and icon spacing from
 * the canvas width and creates a root for each group. ShowGroup then fills each root with icons
 * and selects every unlocked level in turn, so the last unlocked one ends up selected. Clicking an
 * unlocked icon selects that level instead, and the play button hands the selected level to
 * GameController and loads its scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UI_GameLevelListUI : Cyvotor_ComponentSingletonObject<UI_GameLevelListUI>
{
    public GameLevelManager levelManager;

    public UI_GameLevel_LevelIcon levelIcon;
    public Transform levelGroupRoot;
    public Transform levelRoot;
    public Transform lastFlash;

    [Header("Level Info")]
    public Text levelName;
    public Text[] starScoreText;
    public GUI_Button playButton;

    private int currentGroupID;
    public static int unlockGroupID;
    private UI_GameLevel_LevelIcon lastUnlockIcon;


    public Image groupImage;
    public Sprite[] groupSprites;
    Canvas canvas;
    GUI_ScrollChildCenter childCenter;
    public override void Awake()
    {
        base.Awake();
        canvas = GetComponentInParent<Canvas>();
        childCenter = GetComponentInChildren<GUI_ScrollChildCenter>();
        // Each scroll page is the canvas width minus 600 wide and 2400 tall.
        childCenter.content.GetComponent<GridLayoutGroup>().cellSize = new Vector2(canvas.GetComponent<RectTransform>().rect.width - 600, 2400);
        Transform[] groupRoots = new Transform[levelManager.groupCount];
        // Icon spacing is a quarter of the width left after 1200 units, capped at 230. Example:
        // width 1920 gives 720 / 4 = 180; width 2160 gives 240, which is capped to 230.
        float spacingX = (canvas.GetComponent<RectTransform>().rect.width - 1200) / 4;
        spacingX = spacingX > 230 ? 230 : spacingX;
        levelRoot.GetComponent<GridLayoutGroup>().spacing = new Vector2(spacingX, 157);
        for (int i = 0; i < levelManager.groupCount; i++)
        {
            // Group 0 reuses the existing root. All clones are made in this first loop, before any
            // icons are added, so they do not copy group 0's icons.
            if (i == 0)
            {
                groupRoots[i] = levelRoot;
            }
            else
            {
                groupRoots[i] = Instantiate(levelRoot, levelGroupRoot);
            }
        }
        for (int i = 0; i < levelManager.groupCount; i++)
        {
            ShowGroup(i, groupRoots[i]);
        }
        playButton.SetNewListener(PlayButton_OnClick);
        // Sets the time scale back to 1 so this screen runs at normal speed whatever value an
        // earlier scene left.
        Time.timeScale = 1;
    }
    void ShowGroup(int index, Transform root)
    {
        if (index >= levelManager.groupCount)
            return;
        GameLevelGroup group = levelManager.GetGroup(index);
        for (int i = 0; i < group.levelCount; i++)
        {
            GameLevel level = group.GetLevel(i);
            UI_GameLevel_LevelIcon icon = GetLevelIcon(root);
            icon.SetLevel(level);
            // Every unlocked level overwrites the selection and unlockGroupID. After all groups
            // are shown, both point at the last unlocked level and its group.
            if (level.isUnlock)
            {
                unlockGroupID = index;
                ShowLevelInfo(icon);
            }
        }
    }
    UI_GameLevel_LevelIcon GetLevelIcon(Transform root)
    {
        GameObject go = Instantiate(levelIcon.gameObject, root);
        UI_GameLevel_LevelIcon icon = go.GetComponent<UI_GameLevel_LevelIcon>();
        icon.SetNewListener(LevelIcon_OnClick);
        return icon;
    }

    void ShowLevelInfo(UI_GameLevel_LevelIcon icon)
    {
        lastUnlockIcon = icon;
        // The highlight is moved under the icon, centred and made the first child, so the icon's
        // other children draw over it.
        lastFlash.parent = lastUnlockIcon.transform;
        lastFlash.localPosition = Vector3.zero;
        lastFlash.SetSiblingIndex(0);
        // The level number shown is 1-based: levelID 0 shows as 1.
        levelName.text = "关卡:"+(icon.getLevel.levelID+1);
        // Fills the scores for stars 1 to 3, so starScoreText needs at least three entries.
        for (int i = 0; i < 3; i++)
        {
            starScoreText[i].text = icon.getLevel.GetStarScore(i+1).ToString();
        }
        // The group picture changes only when a sprite exists for that group.
        if (icon.getLevel.myGroupID < groupSprites.Length)
        {
            groupImage.sprite = groupSprites[icon.getLevel.myGroupID];
        }
    }
    void LevelIcon_OnClick(GameObject go)
    {
        UI_GameLevel_LevelIcon icon = go.GetComponent<UI_GameLevel_LevelIcon>();
        // Clicks on locked icons are ignored.
        if (icon.getLevel.isUnlock)
        {
            ShowLevelInfo(icon);
        }
    }

    void PlayButton_OnClick(GameObject go)
    {
        // The level reaches the next scene through a static field on GameController, set before
        // the scene load.
        GameController.gameLevelPrefab = lastUnlockIcon.getLevel;
        SceneManager.LoadScene(lastUnlockIcon.getLevel.loadSceneName);
    }
}
