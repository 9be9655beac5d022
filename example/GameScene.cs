using UnityEngine;
using UnityEngine.UI;
using static Designer;

/// <summary>
/// The game scene as its scene file holds it: the controller, the player at the origin looking
/// along +Z with its cameras and gun mount, the ground, the HUD and the end screens. The level
/// itself is cloned by GameController from GameController.gameLevelPrefab.
/// </summary>
public static class GameScene
{
    public static void Build(GameAssets assets)
    {
        new GameObject("GameController", typeof(GameController));
        BuildPlayer(assets);
        Add<BoxCollider>(null, "Ground", new Vector3(0, -2, 0)).size = new Vector3(200, 1, 200);

        Transform canvas = Canvas();
        canvas.gameObject.AddComponent<UI_GamingUIManager>();
        BuildGameUI(canvas, assets);
        UI_GameOperatingUI operating = Add<UI_GameOperatingUI>(canvas, "OperatingUI");
        operating.buttonUI = Wire(Add<UI_GameOperating_ButtonUI>(operating.transform, "ButtonUI")).gameObject;
        Wire(Add<UI_PauseUI>(canvas, "PauseUI"));
        BuildCompleteUI(canvas);
        UI_LevelLoseUI lose = Add<UI_LevelLoseUI>(canvas, "LevelLoseUI");
        Label(lose.transform, "Title", "失败");
        lose.gameOverUI = Child(lose.transform, "GameOverUI");
        Label(lose.gameOverUI.transform, "Text", "游戏结束");
        Wire(lose);
        AudioManager();
    }

    /// <summary>
    /// Player / CameraView / MainCamera, GunCamera and the Gun mount, with the first items as its
    /// inspector defaults; breathe audio and the red dot UI under the player.
    /// </summary>
    static void BuildPlayer(GameAssets assets)
    {
        ShootingPlayerController player = Add<ShootingPlayerController>(null, "Player");
        player.gunControllerPrefab = assets.guns[0];
        player.redDotPrefab = assets.scopes[0];
        player.bulletPrefab = assets.bullets[0];
        Transform cameraView = Child(player.transform, "CameraView").transform;
        Camera mainCamera = Add<Camera>(cameraView, "MainCamera");
        mainCamera.gameObject.AddComponent<ShootingMainCamera>();
        Tween(mainCamera.gameObject, Cyvotor_TweenRuntime.TweenType.FieldOfView, Vector3.one * 45, Vector3.one * 45);
        mainCamera.gameObject.AddComponent<CameraShake>();
        Camera gunCamera = Add<Camera>(cameraView, "GunCamera");
        Tween(gunCamera.gameObject, Cyvotor_TweenRuntime.TweenType.FieldOfView, Vector3.one * 45, Vector3.one * 45);
        Child(cameraView, "Gun").transform.localPosition = new Vector3(0.1f, -0.1f, 0.3f);
        Set(player, "m_mainCamera", mainCamera);
        Set(player, "m_gunCamera", gunCamera);
        player.breatheAudio = Add<AudioSource>(player.transform, "BreatheAudio");
        player.breatheAudio.clip = Blank<AudioClip>("breathe");
        UI_RedDotUI redDotUI = Add<UI_RedDotUI>(player.transform, "RedDotUI");
        redDotUI.gameObject.AddComponent<Canvas>();
        redDotUI.GetComponent<RectTransform>().sizeDelta = new Vector2(1920, 1080);
        redDotUI.ui = Child(redDotUI.transform, "AimUI");
        redDotUI.slider = Add<Image>(redDotUI.ui.transform, "AimBar");
        redDotUI.targetNameText = Add<Text>(redDotUI.ui.transform, "TargetName");
        Wire(redDotUI);
    }

    /// <summary>
    /// The HUD: wind, the panels of each level kind with their info texts, the hit popup, pause
    /// and the three booster buttons.
    /// </summary>
    static void BuildGameUI(Transform canvas, GameAssets assets)
    {
        UI_GameUI ui = Add<UI_GameUI>(canvas, "GameUI");
        Transform t = ui.transform;
        ui.windUI = Pop(Child(t, "WindUI"));
        ui.arrowIcon = Add<Image>(ui.windUI.transform, "Arrow").transform;
        ui.windText = Add<Text>(ui.windUI.transform, "WindText");
        ui.gameLevelUI = Child(t, "GameLevelUI");
        ui.bulletUI = Panel(ui.gameLevelUI.transform, "BulletUI", "子弹", UI_ShowGameInfo.InfoType.Bullet);
        ui.timeRaceUI = Panel(ui.gameLevelUI.transform, "TimeRaceUI", "时间", UI_ShowGameInfo.InfoType.TimeLeft);
        ui.killUI = Panel(ui.gameLevelUI.transform, "KillUI", null, UI_ShowGameInfo.InfoType.KillInfo);
        ui.scoreUI = Panel(ui.gameLevelUI.transform, "ScoreUI", null, UI_ShowGameInfo.InfoType.Score);
        ui.scoreText = Add<Text>(ui.scoreUI.transform, "ScoreText");
        ui.scoreSlider = Add<Slider>(ui.scoreUI.transform, "ScoreSlider");
        ui.scoreSlider.GetComponent<RectTransform>().sizeDelta = new Vector2(800, 20);
        ui.stars = new Cyvotor_TweenRuntime[3];
        for (int i = 0; i < 3; i++)
        {
            ui.stars[i] = Pop(Object.Instantiate(assets.star, ui.scoreSlider.transform)).GetComponent<Cyvotor_TweenRuntime>();
        }

        ui.battleUI = Panel(t, "BattleUI", "剩余回合", UI_ShowGameInfo.InfoType.RoundLeft);
        UI_Game_BattleUI battle = ui.battleUI.AddComponent<UI_Game_BattleUI>();
        battle.roundText = Add<Text>(ui.battleUI.transform, "RoundText");
        Pop(battle.roundText.gameObject);
        Wire(battle);
        ui.scoreHUDUI = Pop(Child(t, "ScoreHUD"));
        ui.hitScoreText = Add<Text>(ui.scoreHUDUI.transform, "HitScore");
        ui.alertUI = Child(t, "AlertUI");
        Label(ui.alertUI.transform, "Text", "猎物受惊了!");

        GUI_Button[] buttons = new GUI_Button[3];
        for (int i = 0; i < 3; i++)
        {
            buttons[i] = Button(t, assets.boosters[i].type + "Button", "");
            buttons[i].gameObject.AddComponent<GUI_Materials>();
            UI_GameUI_GameBoosterUI booster = buttons[i].gameObject.AddComponent<UI_GameUI_GameBoosterUI>();
            booster.button = buttons[i];
            booster.booster = assets.boosters[i];
            booster.countUI = Child(booster.transform, "Count");
            booster.countText = Add<Text>(booster.countUI.transform, "CountText");
            Wire(booster);
        }
        ui.clearWindButton = buttons[0];
        ui.maxZoomButton = buttons[1];
        ui.scoreBounsButton = buttons[2];
        Wire(ui);
    }

    /// <summary>
    /// A scale tween from nothing to full size, as the HUD's popups have.
    /// </summary>
    static GameObject Pop(GameObject go)
    {
        return Tween(go, Cyvotor_TweenRuntime.TweenType.Scale, Vector3.zero, Vector3.one).gameObject;
    }

    /// <summary>
    /// A panel with a fixed caption (when given) and a text showing one kind of game info.
    /// </summary>
    static GameObject Panel(Transform parent, string name, string caption, UI_ShowGameInfo.InfoType info)
    {
        GameObject panel = Child(parent, name);
        if (caption != null)
        {
            Label(panel.transform, "Caption", caption);
        }
        Info(panel.transform, info);
        return panel;
    }

    static void Info(Transform parent, UI_ShowGameInfo.InfoType type)
    {
        UI_ShowGameInfo info = Add<UI_ShowGameInfo>(parent, type.ToString());
        info.infoType = type;
        info.text = info.gameObject.AddComponent<Text>();
    }

    /// <summary>
    /// The win screen: score and stars with best score and rewards for levels, the battle result
    /// panel for battles.
    /// </summary>
    static void BuildCompleteUI(Transform canvas)
    {
        UI_LevelCompleteUI complete = Add<UI_LevelCompleteUI>(canvas, "LevelCompleteUI");
        Label(complete.transform, "Title", "完成");
        complete.gameLevelUI = Child(complete.transform, "GameLevelUI");
        Info(complete.gameLevelUI.transform, UI_ShowGameInfo.InfoType.BestScore);
        Info(complete.gameLevelUI.transform, UI_ShowGameInfo.InfoType.RewardCoin);
        Info(complete.gameLevelUI.transform, UI_ShowGameInfo.InfoType.RewardExp);
        complete.battleUI = Wire(Add<UI_Game_BattleCompleteUI>(complete.transform, "BattleCompleteUI")).gameObject;
        Wire(complete);
    }
}
