using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The main menu "Level", played through the host's commands.
/// </summary>
public class MenuJobTests : GameTest
{
    /// <summary>
    /// The top bar shows gold, level and exp (carried over level ups); its store button
    /// opens the Store tab, its settings button the settings panel.
    /// </summary>
    [Fact]
    public void TopBarShowsPlayerDataAndOpensStoreAndSettings()
    {
        PlayerDataManager.inter.gold = 250;
        PlayerDataManager.inter.AddExp(300);
        EngineHost.Step();
        UI_MainTopUI top = Find<UI_MainTopUI>("TopUI");
        Assert.Equal("250", top.goldText.text);
        Assert.Equal("3", top.levelText.text);
        Assert.Equal("0/300", top.expText.text);
        Assert.Equal(0f, top.expScrollbar.value);
        Assert.False(Active("SettingUI"));

        Do("click moreCoinButton");
        Assert.True(Active("StoreUI"));
        Assert.False(Active("BattleUI"));
        Do("click settingButton");
        Assert.True(Active("SettingUI"));
    }

    /// <summary>
    /// Five tabs tile the bar with the selected one twice as wide; Battle is first; a click
    /// shows its panel and hides the last.
    /// </summary>
    [Fact]
    public void TabsLayOutTheSelectedTwiceAsWideAndSwitchPanels()
    {
        EngineHost.Step();
        Assert.True(Active("BattleUI"));
        AssertTabs("BattleTab");

        Do("click HuntTab");
        Assert.True(Active("HuntUI"));
        Assert.False(Active("BattleUI"));
        AssertTabs("HuntTab");
        Do("click ArsenalTab");
        Assert.True(Active("ArsenalUI"));
        Assert.False(Active("HuntUI"));
    }

    static void AssertTabs(string selected)
    {
        float left = -960;
        foreach (string tab in new[] { "GameLevelTab", "HuntTab", "BattleTab", "ArsenalTab", "StoreTab" })
        {
            RectTransform rect = Find<RectTransform>(tab);
            float width = tab == selected ? 640 : 320;
            Assert.Equal(width, rect.sizeDelta.x, 2);
            Assert.Equal(left + width / 2, rect.localPosition.x, 2);
            left += width;
        }
    }

    /// <summary>
    /// Training level icons in groups, locked ones gray, stars shown; a click on an
    /// unlocked level shows its name and star scores, on a locked one nothing; Play loads it.
    /// </summary>
    [Fact]
    public void TrainingListShowsLevelsAndPlaysTheChosenOne()
    {
        assets.trainingLevels[0].SaveData(2, 40);
        Restart();
        Do("click GameLevelTab");
        UI_GameLevelListUI list = UI_GameLevelListUI.instance;
        UI_GameLevel_LevelIcon[] icons = Enumerable.Range(1, 4).Select(i => Find<UI_GameLevel_LevelIcon>("LevelIcon(Clone)#" + i)).ToArray();
        Assert.Equal(icons[2].transform.parent, icons[3].transform.parent);
        Assert.NotEqual(icons[0].transform.parent, icons[2].transform.parent);
        Assert.Equal(new[] { false, false, true, true }, icons.Select(icon => IsGray(icon.GetComponent<Image>())));
        Assert.Equal(new[] { false, false, true, true }, icons.Select(icon => icon.lockUI.activeSelf));
        Assert.Same(icons[0].starLevelSprite[1], icons[0].starLevel.sprite);
        Assert.True(icons[0].starLevel.gameObject.activeSelf);
        Assert.False(icons[1].starLevel.gameObject.activeSelf);
        Assert.Equal("关卡:2", list.levelName.text);

        Do("click LevelIcon(Clone)#1");
        Assert.Equal("关卡:1", list.levelName.text);
        Assert.Equal(new[] { "20", "35", "45" }, list.starScoreText.Select(t => t.text));
        Do("click LevelIcon(Clone)#3");
        Assert.Equal("关卡:1", list.levelName.text);

        Do("click playButton");
        Assert.Equal("Game", EngineHost.activeScene);
        Assert.Equal("TrainingLevel1(Clone)", game.gameLevel.name);
    }

    /// <summary>
    /// Hunt groups and levels, the kill text, the lock text and the star scores; Play loads
    /// the chosen level.
    /// </summary>
    [Fact]
    public void HuntShowsLockKillAndStarsAndPlaysTheChosenLevel()
    {
        EngineHost.Step();
        Do("click HuntTab");
        UI_HuntUI hunt = UI_HuntUI.instance;
        Assert.True(Active("HuntGroup(Clone)#2"));
        Assert.True(Active("Locked"));
        Assert.False(Active("Unlocked"));
        Assert.Equal("需要解锁 1th 训练营", hunt.lockText.text);
        Assert.Equal("杀", hunt.killText.text);
        Assert.Equal(new[] { "100", "200", "300" }, hunt.starTexts.Select(t => t.text));
        Assert.True(IsGray(Find<Image>("HuntLevelIcon(Clone)#1")));

        assets.trainingLevels[0].SaveData(1, 20);
        assets.trainingLevels[1].SaveData(1, 20);
        Do("click BattleTab", "click HuntTab");
        Assert.True(Active("Unlocked"));
        Assert.Equal("爆头击杀", hunt.killText.text);
        Assert.Equal("关卡:2", hunt.levelText.text);
        Assert.False(IsGray(Find<Image>("HuntLevelIcon(Clone)#1")));
        Assert.Equal("ComingSoon", hunt.levelRoot.GetChild(hunt.levelRoot.childCount - 1).name);

        Do("click HuntLevelIcon(Clone)#1");
        Assert.Equal("杀", hunt.killText.text);
        Assert.Equal("关卡:1", hunt.levelText.text);
        Do("click HuntGroup(Clone)#2");
        Assert.Equal("关卡:3", Find<UI_Hunt_LevelUI>("HuntLevelIcon(Clone)#1").levelText.text);
        Assert.False(Active("HuntLevelIcon(Clone)#2"));

        Do("click PlayButton");
        Assert.Equal("HuntLevel1(Clone)", game.gameLevel.name);
    }

    /// <summary>
    /// The lobby shows the rank stage and stars from the win count; Battle is refused
    /// without network, can be cancelled, and otherwise matches an opponent and loads the battle.
    /// </summary>
    [Fact]
    public void BattleLobbyShowsStageAndMatchesOnlyWithNetwork()
    {
        PlayerDataManager.inter.winCount = 4;
        EngineHost.Step();
        UI_BattleUI lobby = UI_BattleUI.instance;
        Assert.Equal("青铜Ⅱ", lobby.stageName.text);
        Assert.Equal(new[] { false, true, true }, GrayStars());

        Application.reachabilityOverride = NetworkReachability.NotReachable;
        Do("click BattleButton");
        EngineHost.Run(8);
        Assert.Equal(UI_BattleUI.BattleStatus.Wait, lobby.status);
        Assert.Contains("The network is not available", log);

        Application.reachabilityOverride = null;
        Do("click BattleButton");
        EngineHost.Run(0.5f);
        Assert.True(Active("MatchUI"));
        Assert.Equal("我自己...", lobby.matchUI.mPlayerName.text);
        Assert.Equal("00:00", lobby.matchUI.matchTimeText.text);
        Do("click CancelButton");
        EngineHost.Run(8);
        Assert.Equal("Level", EngineHost.activeScene);

        Do("click BattleButton");
        RunUntil(() => lobby.status == UI_BattleUI.BattleStatus.Matched);
        Assert.Equal(GameController.oPlayer.playerName, lobby.matchUI.oPlayerName.text);
        Assert.StartsWith("00:0", lobby.matchUI.matchTimeText.text);
        RunUntil(() => EngineHost.activeScene == "Game", 3);
        Assert.Equal(ShootingGameMode.Battle, game.gameLevel.gameMode);
    }

    /// <summary>
    /// The ranking shows 50 rows with rank, name, stage and stars.
    /// </summary>
    [Fact]
    public void RankingShowsFiftyRowsWithTheirStages()
    {
        EngineHost.Step();
        Do("click RankingButton");
        UI_StageRanking_ItemUI[] rows = Find<Transform>("Rows").GetComponentsInChildren<UI_StageRanking_ItemUI>();
        Assert.Equal(50, rows.Length);
        Assert.Equal(new[] { "NO.1", "匿名用户:1", "黄金Ⅴ", "X24" }, Row(rows[0]));
        Assert.Equal(new[] { "NO.25", "匿名用户:25", "黄金Ⅳ", "X3" }, Row(rows[24]));
        Assert.Equal(new[] { "NO.50", "匿名用户:50", "青铜Ⅳ", "X2" }, Row(rows[49]));
    }

    static string[] Row(UI_StageRanking_ItemUI row)
    {
        return new[] { row.rankText.text, row.nameText.text, row.stageText.text, row.starCountText.text };
    }

    /// <summary>
    /// The arsenal's pages show each item's property and preview; buying takes gold (too
    /// little shows the tip); the chosen item is kept in PlayerPrefs and used by the next game.
    /// </summary>
    [Fact]
    public void ArsenalBuysAndChoosesTheGunUsedByTheNextGame()
    {
        EngineHost.Step();
        Do("click ArsenalTab");
        UI_ArsenalManagerUI arsenal = UI_ArsenalManagerUI.instance;
        Assert.Equal(new[] { "枪支", "威力", "+20%！", "确认选择" }, Page(arsenal));
        Do("click redDotsPageButton");
        Assert.Equal(new[] { "瞄准镜", "放大倍数", "+40%！", "确认选择" }, Page(arsenal));
        Do("click bulletsPageButton");
        Assert.Equal(new[] { "弹药", "风向阻力", "+30%！", "确认选择" }, Page(arsenal));
        Assert.Equal("StandardBulletModel(Clone)", arsenal.bulletRoot.GetChild(0).name);

        Do("click gunsPageButton", "click ArsenalCard(Clone)#2");
        Assert.Equal("SniperRifleModel(Clone)", arsenal.gunRoot.GetChild(0).name);
        Assert.True(Find<UI_Arsenal_ItemUI>("ArsenalCard(Clone)#2").lockUI.activeSelf);
        Assert.Equal("500", Find<GUI_Button>("buyButton").GetComponentInChildren<Text>().text);
        Do("click buyButton");
        Assert.True(Active("TipsUI"));
        Assert.True(Find<UI_Arsenal_ItemUI>("ArsenalCard(Clone)#2").lockUI.activeSelf);

        PlayerDataManager.inter.gold = 500;
        Do("click closeButton", "click buyButton");
        Assert.Equal(0, PlayerDataManager.inter.gold);
        Assert.False(Find<UI_Arsenal_ItemUI>("ArsenalCard(Clone)#2").lockUI.activeSelf);
        Assert.Equal("选择", Page(arsenal)[3]);
        Do("click chooseButton");
        Assert.Equal("确认选择", Page(arsenal)[3]);

        Restart();
        Do("click GameLevelTab", "click playButton");
        EngineHost.Step();
        Assert.Equal("SniperRifle(Clone)", player.gunController.name);
    }

    static string[] Page(UI_ArsenalManagerUI arsenal)
    {
        Text choose = arsenal.chooseButton.GetComponentInChildren<Text>();
        return new[] { arsenal.pageNameText.text, arsenal.propertyValueName.text, arsenal.propertyValueText.text, choose.text };
    }

    /// <summary>
    /// Store items with prices; coin items bought with gold grant boosters or gold; too
    /// little gold shows the tip; the money item is refused while unpaid, granted once paid.
    /// </summary>
    [Fact]
    public void StoreSellsCoinItemsAndRefusesTheUnpaidMoneyItem()
    {
        EngineHost.Step();
        Do("click StoreTab");
        Assert.Equal(new[] { "20", "20", "20", "500", "¥6" }, Enumerable.Range(1, 5).Select(i => Text("price#" + i)));
        Do("click buyButton#1");
        Assert.True(Active("TipsUI"));
        Assert.Equal(0, BoosterCount(0));

        PlayerDataManager.inter.gold = 520;
        Do("click closeButton");
        Assert.False(Active("TipsUI"));
        Do("click buyButton#1", "click buyButton#4");
        Assert.Equal(1, BoosterCount(0));
        Assert.Equal(600, PlayerDataManager.inter.gold);
        Do("click buyButton#5");
        Assert.Contains("[billing] Purchase GoldPack: not paid", log);
        Assert.Equal(600, PlayerDataManager.inter.gold);
        ExternalAndroidController.paidForTest = true;
        Do("click buyButton#5");
        Assert.Equal(10600, PlayerDataManager.inter.gold);
    }

    /// <summary>
    /// Settings change the operating mode, sound and music; they are kept for the next start.
    /// </summary>
    [Fact]
    public void SettingsAreAppliedAndKept()
    {
        EngineHost.Step();
        Do("click settingButton", "select dropdown 1", "toggle soundToggle off", "toggle musicToggle off", "click closeButton");
        Assert.False(Active("SettingUI"));
        Assert.False(Find<Cyvotor_AudioManager>("AudioManager").musicSource.isPlaying);

        Restart();
        Do("click settingButton");
        UI_GameSettingUI setting = UI_GameSettingUI.instance;
        Assert.Equal(1, setting.dropdown.value);
        Assert.False(setting.soundToggle.isOn);
        Assert.False(setting.musicToggle.isOn);
        Assert.Equal(GameOperatingType.Button, GameSettingController.inter.gameOperatingType);
        Assert.False(Find<Cyvotor_AudioManager>("AudioManager").musicSource.isPlaying);
        int before = log.Length;
        Cyvotor_AudioManager.inter.Play(assets.guns[0].fireAudio);
        Assert.DoesNotContain("[audio]", log.Substring(before));

        Do("toggle musicToggle on");
        Assert.True(Find<Cyvotor_AudioManager>("AudioManager").musicSource.isPlaying);
    }

    /// <summary>
    /// The video bonus shows today's views left and the reward.
    /// </summary>
    [Fact]
    public void VideoBonusShowsTodaysViewsLeft()
    {
        EngineHost.Step();
        Do("click StoreTab");
        Assert.Equal("10", Text("countText"));
        Assert.Equal("X100", Text("getCountText"));
        PlayerPrefs.SetInt("VideoGetGold" + DateTime.Today.ToString("yyyyMMdd"), 3);
        EngineHost.Step();
        Assert.Equal("7", Text("countText"));
    }
}
