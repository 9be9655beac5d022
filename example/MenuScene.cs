using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Designer;

/// <summary>
/// The scene "Level", the main menu, as its scene file holds it: a canvas with the top bar, the
/// tab bar and the five tab panels, the settings and tips popups; the arsenal's 3D preview and
/// camera; the audio manager. Every panel is made active, so its Awake sets its instance; the tab
/// bar's Start then hides all but the selected one.
/// </summary>
public static class MenuScene
{
    public static void Build(GameAssets assets)
    {
        Transform canvas = Canvas();
        BuildLevelList(canvas, assets);
        BuildHunt(canvas, assets);
        BuildBattle(canvas, assets);
        BuildArsenal(canvas, assets);
        UI_StoreManagerUI store = Add<UI_StoreManagerUI>(canvas, "StoreUI");
        store.items = new List<StoreItemData>(assets.storeItems);
        store.itemUI = assets.storeCard;
        Wire(Add<UI_ShowVideoBounsInfo>(store.transform, "VideoBonus")).showType = UI_ShowVideoBounsInfo.ShowType.Gold;
        Wire(store);

        UI_MainTopUI top = Add<UI_MainTopUI>(canvas, "TopUI");
        top.buttonGroup = TabBar(canvas);
        Wire(top);
        UI_GameSettingUI setting = Wire(Add<UI_GameSettingUI>(canvas, "SettingUI"));
        setting.dropdown.captionText = Label(setting.dropdown.transform, "Label", "");
        setting.dropdown.onValueChanged.AddListener(setting.OnOperatingChange);
        Label(setting.soundToggle.transform, "Label", "音效");
        setting.soundToggle.onValueChanged.AddListener(setting.OnSoundToggleChange);
        Label(setting.musicToggle.transform, "Label", "音乐");
        setting.musicToggle.onValueChanged.AddListener(setting.OnMusicToggleChange);
        UI_TipsUI tips = Add<UI_TipsUI>(canvas, "TipsUI");
        Label(tips.transform, "Text", "金币不足");
        Wire(tips);
        AudioManager();
    }

    /// <summary>
    /// The five tabs in enum order, each an Image and a GUI_Button with "Name" and
    /// "Icon"/"IconImage" children.
    /// </summary>
    static UI_ButtonTabGroup TabBar(Transform canvas)
    {
        UI_ButtonTabGroup group = Add<UI_ButtonTabGroup>(canvas, "TabBar", new Vector3(0, -490, 0));
        group.GetComponent<RectTransform>().sizeDelta = new Vector2(1920, 100);
        string[] names = { "训练", "狩猎", "对战", "军械库", "商店" };
        group.buttons = new UI_ButtonTab[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            UI_ButtonTab.UIType type = (UI_ButtonTab.UIType)i;
            Image image = Add<Image>(group.transform, type + "Tab");
            image.gameObject.AddComponent<GUI_Button>().targetGraphic = image;
            Label(image.transform, "Name", names[i]);
            Add<Image>(Child(image.transform, "Icon").transform, "IconImage").sprite = Blank<Sprite>(type + "Icon");
            group.buttons[i] = image.gameObject.AddComponent<UI_ButtonTab>();
            Set(group.buttons[i], "UiType", type);
        }
        return group;
    }

    /// <summary>
    /// Training: a centring scroll view whose content holds one grid page per group (levelRoot is
    /// the first), and the selected level's info with Play.
    /// </summary>
    static void BuildLevelList(Transform canvas, GameAssets assets)
    {
        UI_GameLevelListUI ui = Add<UI_GameLevelListUI>(canvas, "GameLevelListUI");
        ui.levelManager = assets.trainingManager;
        ui.levelIcon = assets.levelIcon;
        GUI_ScrollChildCenter scroll = Add<GUI_ScrollChildCenter>(ui.transform, "ScrollView");
        scroll.content = Add<RectTransform>(scroll.transform, "Content");
        scroll.content.gameObject.AddComponent<GridLayoutGroup>();
        ui.levelGroupRoot = scroll.content;
        ui.levelRoot = Add<GridLayoutGroup>(scroll.content, "LevelGroup").transform;
        Wire(ui);
        ui.playButton.SetText("开始");
    }

    /// <summary>
    /// Hunt: group icons, the group's level icons ending with "coming soon", the level info.
    /// </summary>
    static void BuildHunt(Transform canvas, GameAssets assets)
    {
        UI_HuntUI ui = Add<UI_HuntUI>(canvas, "HuntUI");
        ui.levelManager = assets.huntManager;
        ui.groupUI = assets.huntGroup;
        ui.levelUI = assets.huntLevel;
        ui.groupRoot = Child(ui.transform, "Groups").transform;
        ui.levelRoot = Child(ui.transform, "Levels").transform;
        ui.comingSoonUI = Label(ui.levelRoot, "ComingSoon", "敬请期待").transform;
        ui.unlockUI = Child(ui.transform, "Unlocked");
        ui.playButton = Button(ui.unlockUI.transform, "PlayButton", "开始");
        ui.lockUI = Child(ui.transform, "Locked");
        ui.lockText = Add<Text>(ui.lockUI.transform, "LockText");
        Wire(ui);
    }

    /// <summary>
    /// Battle lobby: the stage with its stars, Battle, the matching popup with Cancel, and a
    /// ranking popup opened and closed by two buttons wired in the scene.
    /// </summary>
    static void BuildBattle(Transform canvas, GameAssets assets)
    {
        UI_BattleUI ui = Add<UI_BattleUI>(canvas, "BattleUI");
        ui.levelManager = assets.trainingManager;
        ui.battleStageManager = assets.stageManager;
        ui.gameLevel = assets.battleLevel;
        ui.starRoot = Child(ui.transform, "Stars").transform;
        ui.star = Object.Instantiate(assets.star, ui.starRoot);
        ui.battleButton = Button(ui.transform, "BattleButton", "对战");
        ui.matchUI = Add<UI_Battle_MatchPlayerUI>(ui.transform, "MatchUI");
        ui.cancelConnectButton = Button(ui.matchUI.transform, "CancelButton", "取消");
        Wire(ui.matchUI);
        Wire(ui);

        GameObject ranking = Child(ui.transform, "RankingUI");
        UI_StageRankingUI rankingUI = ranking.AddComponent<UI_StageRankingUI>();
        rankingUI.battleStageManager = assets.stageManager;
        rankingUI.itemUI = assets.rankingRow;
        rankingUI.itemRoot = Child(ranking.transform, "Rows").transform;
        Button(ranking.transform, "CloseRankingButton", "关闭").onClick.AddListener(() => ranking.SetActive(false));
        Button(ui.transform, "RankingButton", "排行榜").onClick.AddListener(() => ranking.SetActive(true));
        ranking.SetActive(false);
    }

    /// <summary>
    /// Arsenal: the three pages' item lists, the cards' root, the info texts and buttons; the 3D
    /// preview root with a slot per page, and its camera, live outside the canvas.
    /// </summary>
    static void BuildArsenal(Transform canvas, GameAssets assets)
    {
        UI_ArsenalManagerUI ui = Add<UI_ArsenalManagerUI>(canvas, "ArsenalUI");
        ui.arsenalCamera = Add<Camera>(null, "ArsenalCamera", new Vector3(0, 100, -2));
        ui.arsenalRoot = Child(null, "ArsenalView").transform;
        ui.arsenalRoot.localPosition = new Vector3(0, 100, 0);
        ui.gunRoot = Child(ui.arsenalRoot, "GunRoot").transform;
        ui.redDotRoot = Child(ui.arsenalRoot, "RedDotRoot").transform;
        ui.bulletRoot = Child(ui.arsenalRoot, "BulletRoot").transform;
        ui.itemUI = assets.arsenalCard;
        ui.itemUIRoot = Child(ui.transform, "Cards").transform;
        ui.gunDatas = ItemDatas(assets.guns);
        ui.redDotDatas = ItemDatas(assets.scopes);
        ui.bulletDatas = ItemDatas(assets.bullets);
        Wire(ui);
    }

    static List<UI_ArsenalManagerUI.ItemData> ItemDatas<T>(List<T> items) where T : ShootingItem
    {
        return items.ConvertAll(item => new UI_ArsenalManagerUI.ItemData { itemPrefab = item.gameObject });
    }
}
