using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using GameStatus = GameController.GameStatus;
using Status = ShootingPlayerController.PlayerGamingStatus;

/// <summary>
/// The game scene, played through the host's commands.
/// </summary>
public class GameJobTests : GameTest
{
    /// <summary>
    /// Hold to aim (scope zoom, aim bar, ring under the crosshair), release to fire, the hit
    /// scores its ring and the next round starts; drag to look; slow motion on the last bullet.
    /// </summary>
    [Fact]
    public void TouchAimsFiresAndScoresTheRing()
    {
        EngineHost.Step();
        Do("click GameLevelTab", "click playButton");
        EngineHost.Step();
        Aim();
        Assert.Equal(32.6f, player.mainCamera.fieldOfView, 1);
        Assert.InRange(Find<Image>("AimBar").fillAmount, 0.95f, 1f);
        Assert.Equal("10点", Text("TargetName"));
        Assert.Equal(1f, Release());
        Assert.Equal("X10", Text("HitScore"));
        Assert.Equal("4", Text("Bullet"));
        Assert.False(Active("AimUI"));
        Assert.Equal(45f, player.mainCamera.fieldOfView);

        Assert.Equal(new[] { 1f, 1f, 1f }, new[] { Shoot(), Shoot(), Shoot() });
        Look(1, 0);
        Assert.Equal(1f, Signed(player.transform.localEulerAngles.y), 2);
        Assert.InRange(Shoot(), 0f, 0.1f);
        Assert.NotEqual(GameStatus.Gaming, game.gameStatus);
    }

    /// <summary>
    /// In Button mode the aim and fire buttons shoot, a touch does not, and dragging the
    /// button panel turns the view.
    /// </summary>
    [Fact]
    public void ButtonModeAimsAndFiresByButtons()
    {
        EngineHost.Step();
        Do("click settingButton", "select dropdown 1", "click closeButton", "click GameLevelTab", "click playButton");
        EngineHost.Step();
        Assert.True(Active("ButtonUI"));
        Do("press 960 540");
        EngineHost.Run(2);
        Assert.Equal(Status.Wait, player.gamingStatus);

        Do("release", "click aimButton");
        RunUntil(() => player.gamingStatus == Status.Aim);
        Do("click fireButton");
        RunUntil(() => player.gamingStatus == Status.Wait);
        Assert.Equal(10, game.gamingData.gameScore);
        Do("drag ButtonUI 100 0");
        Assert.True(Signed(player.transform.localEulerAngles.y) > 0.1f);
    }

    /// <summary>
    /// Each round's wind bends the shot by its strength less the bullet's resistance, and
    /// the HUD shows its arrow and strength.
    /// </summary>
    [Fact]
    public void WindBendsTheShotAndShowsOnTheHud()
    {
        Play(assets.trainingLevels[1]);
        ShootingWind wind = game.gameWind;
        Assert.True(Active("WindUI"));
        Assert.Equal("风向:" + wind.intensity.ToString("0.00"), Text("WindText"));
        float angle = Vector3.Angle(Vector3.up, wind.direction) * (wind.direction.x > 0 ? -1 : 1);
        Assert.Equal(angle, Signed(Find<Transform>("Arrow").localEulerAngles.z), 1);

        Aim();
        Vector3 bend = wind.direction * wind.intensity * (1 - 0.3f) * 24.95f / 200;
        Vector3 hit = player.fireData.GetHitPosition(0);
        Assert.True(bend.magnitude > 0.1f);
        Assert.Equal(bend.x, hit.x, 3);
        Assert.Equal(bend.y, hit.y, 3);
        float first = wind.intensity;
        Release();
        Assert.NotEqual(first, wind.intensity);
        Assert.Equal("风向:" + wind.intensity.ToString("0.00"), Text("WindText"));
    }

    /// <summary>
    /// Boosters bought in the store clear the wind, zoom to the most and double the score,
    /// each once a level, and their counts are kept.
    /// </summary>
    [Fact]
    public void BoostersWorkOnceALevelAndKeepTheirCounts()
    {
        PlayerDataManager.inter.gold = 80;
        EngineHost.Step();
        Do("click StoreTab", "click buyButton#1", "click buyButton#2", "click buyButton#3", "click buyButton#3");
        Play(assets.trainingLevels[1]);
        Assert.Equal(new[] { "1", "1", "2" }, Enumerable.Range(1, 3).Select(i => Text("CountText#" + i)));

        Do("click ClearWindButton", "click ClearWindButton");
        Assert.Null(game.gameWind);
        Assert.False(Active("WindUI"));
        Assert.True(IsGray(Find<Image>("ClearWindButton")));
        Do("click ScoreBounsButton", "click ScoreBounsButton", "click MaxZoomButton");
        Assert.Equal("1", Text("CountText#3"));
        Aim();
        Assert.Equal(2f, player.mainCamera.fieldOfView, 2);
        Release();
        Assert.Equal(20, game.gamingData.gameScore);

        Restart();
        Assert.Equal(new[] { 0, 0, 1 }, new[] { BoosterCount(0), BoosterCount(1), BoosterCount(2) });
    }

    /// <summary>
    /// The HUD's score with its slider and star marks, bullets, time and hit popup.
    /// </summary>
    [Fact]
    public void HudShowsScoreBulletsTimeAndHits()
    {
        Play(assets.trainingLevels[0]);
        Assert.Equal("分数:0/45", Text("ScoreText"));
        Assert.Equal("5", Text("Bullet"));
        Assert.False(Active("TimeRaceUI"));
        Assert.Equal(new[] { -44.4f, 222.2f, 400f }, UI_GameUI.instance.stars.Select(s => (float)System.Math.Round(s.transform.localPosition.x, 1)));
        Shoot();
        Assert.Equal(10f / 45, Find<Slider>("ScoreSlider").value, 3);
        Look(10, 0);
        Shoot();
        Assert.Equal("分数:10/45", Text("ScoreText"));
        Assert.Equal("3", Text("Bullet"));

        Play(assets.trainingLevels[2]);
        Assert.False(Active("BulletUI"));
        Assert.Equal("30", Text("TimeLeft"));
        Assert.Equal(0f, Find<Slider>("ScoreSlider").value);
        Shoot();
        Assert.Equal(10f / 90, Find<Slider>("ScoreSlider").value, 3);
        EngineHost.Run(5);
        Assert.Equal("24", Text("TimeLeft"));
    }

    /// <summary>
    /// Out of bullets the stars come from the score, the complete screen shows score and
    /// rewards, progress is saved, the next level unlocked and played by Next, gold and exp added;
    /// out of time without a star the lose screen shows and nothing is saved.
    /// </summary>
    [Fact]
    public void LevelEndSavesProgressAndPaysRewards()
    {
        Play(assets.trainingLevels[0]);
        for (int i = 0; i < 5; i++)
        {
            Shoot();
        }
        RunUntil(() => Active("LevelCompleteUI"), 2);
        EngineHost.Step();
        Assert.Equal("35/45", UI_LevelCompleteUI.instance.scoreText.text);
        Assert.Equal(new[] { "35", "X35", "X20" }, new[] { Text("BestScore"), Text("RewardCoin"), Text("RewardExp") });
        Assert.Same(UI_LevelCompleteUI.instance.starLevelIcon[1], UI_LevelCompleteUI.instance.starLevelImage.sprite);
        Assert.Equal(35, PlayerDataManager.inter.gold);
        Assert.Equal(20, PlayerDataManager.inter.playerLevelData[1]);
        assets.trainingLevels[0].LoadData();
        Assert.Equal(2, assets.trainingLevels[0].starCount);
        Assert.True(assets.trainingLevels[1].isUnlock);
        Do("click nextButton");
        Assert.Equal("TrainingLevel2(Clone)", game.gameLevel.name);

        Play(assets.trainingLevels[2]);
        EngineHost.Run(30.5f);
        Assert.True(Active("LevelLoseUI"));
        Assert.False(Active("GameUI"));
        Assert.Equal(35, PlayerDataManager.inter.gold);
        Assert.False(assets.trainingLevels[3].isUnlock);
    }

    /// <summary>
    /// Watching the video on the lose screen gives two more shots and resumes play once;
    /// the next loss shows game over.
    /// </summary>
    [Fact]
    public void WatchingTheVideoGivesTwoMoreShotsOnce()
    {
        Play(assets.trainingLevels[0]);
        Look(10, 0);
        for (int i = 0; i < 5; i++)
        {
            Shoot();
        }
        Assert.True(Active("LevelLoseUI"));
        Assert.False(Active("GameOverUI"));
        Do("click watchVideoButton");
        Assert.Contains("[ad] ObAd", log);
        Assert.False(Active("LevelLoseUI"));
        Assert.Equal(GameStatus.Gaming, game.gameStatus);
        Assert.Equal("2", Text("Bullet"));

        Shoot();
        Shoot();
        Assert.True(Active("GameOverUI"));
        Do("click watchVideoButton");
        Assert.True(Active("LevelLoseUI"));
        Assert.Equal(GameStatus.LevelLose, game.gameStatus);
    }

    /// <summary>
    /// Pause stops time and input, resume goes on, the main menu button leaves unpaused.
    /// </summary>
    [Fact]
    public void PauseStopsTimeUntilResumedOrLeft()
    {
        Play(assets.trainingLevels[2]);
        EngineHost.Run(1);
        Do("click pauseButton");
        Assert.True(Active("PauseUI"));
        float left = game.gamingData.gameTimeFloatLeft;
        Do("press 960 540");
        EngineHost.Run(2);
        Assert.Equal(left, game.gamingData.gameTimeFloatLeft);
        Assert.Equal(Status.Wait, player.gamingStatus);

        Do("release", "click restartButton");
        EngineHost.Run(1);
        Assert.False(Active("PauseUI"));
        Assert.True(game.gamingData.gameTimeFloatLeft < left - 0.9f);
        Do("click pauseButton", "click mainButton");
        Assert.Equal("Level", EngineHost.activeScene);
        Assert.Equal(1f, Time.timeScale);
    }

    /// <summary>
    /// A head shot kills in slow motion and meets a kill goal; in a level of two, the shot
    /// alerts the other animal, which flees to a hide area, and its escape loses the level.
    /// </summary>
    [Fact]
    public void HuntKillsInSlowMotionAndAlertedAnimalsFlee()
    {
        Play(assets.huntLevels[0]);
        Aim();
        Assert.Equal("头部", Text("TargetName"));
        Assert.InRange(Release(), 0f, 0.1f);
        Assert.Equal("命中 头部", Text("HitScore"));
        Assert.Equal("击杀:1/1", Text("KillInfo"));
        Assert.Equal(GameStatus.LevelComplete, game.gameStatus);

        Play(assets.huntLevels[0]);
        ShootingCharacters wounded = game.gameLevel.GetComponentInChildren<ShootingCharacters>();
        Look(0, -1.8f);
        Shoot();
        Assert.Equal("命中 躯干", Text("HitScore"));
        EngineHost.Run(1);
        Assert.Equal(GameStatus.Gaming, game.gameStatus);
        Assert.Equal(ShootingCharacters.CharactersStatus.Run, wounded.status);

        Play(assets.huntLevels[2]);
        ShootingCharacters[] deer = game.gameLevel.GetComponentsInChildren<ShootingCharacters>();
        Shoot();
        Assert.Equal(ShootingCharacters.CharactersStatus.Dead, deer[0].status);
        Assert.Equal(ShootingCharacters.CharactersStatus.Run, deer[1].status);
        Assert.True(Active("AlertUI"));
        RunUntil(() => game.gameStatus != GameStatus.Gaming);
        Assert.True(deer[1].isRunOut);
        Assert.InRange(deer[1].transform.position.x, 27.5f, 32.5f);
        Assert.InRange(deer[1].transform.position.z, 42.5f, 47.5f);
        Assert.Equal(GameStatus.LevelLose, game.gameStatus);
    }

    /// <summary>
    /// A battle from the lobby: turns with the AI, 3 rounds of 5 sets, trophies, the final
    /// result; the won battle raises the win count and so the lobby's stars.
    /// </summary>
    [Fact]
    public void BattleTakesTurnsWithTheAiAndAWinRaisesTheStage()
    {
        EngineHost.Step();
        Do("click BattleButton");
        RunUntil(() => EngineHost.activeScene == "Game", 10);
        EngineHost.Step();
        Assert.Equal("你的回合", Text("RoundText"));
        Assert.Equal("3", Text("RoundLeft"));
        int shots = 0;
        while (game.gameStatus == GameStatus.Gaming)
        {
            Recenter();
            Shoot();
            shots++;
            Assert.Equal(GameController.oPlayer.playerName + "'回合", Text("RoundText"));
            RunUntil(() => game.gamingData.currentPlayer == GameController.mPlayer || game.gameStatus != GameStatus.Gaming);
            RunUntil(() => player.gamingStatus == Status.Wait && !player.isAIControl);
            Assert.Equal((3 - shots / 5).ToString(), Text("RoundLeft"));
        }
        Assert.Equal(15, shots);
        Assert.Equal(50, GameController.mPlayer.GetRoundData(2).score);
        RunUntil(() => Active("BattleCompleteUI"), 2);
        UI_Game_BattleCompleteUI result = Find<UI_Game_BattleCompleteUI>("BattleCompleteUI");
        bool[] won = Enumerable.Range(0, 3).Select(r => GameController.mPlayer.GetRoundData(r).isWin).ToArray();
        Assert.Equal(won.Count(w => w) + ":0", result.scoreText.text);
        Assert.Equal(won, result.mPlayerUI.trophys.Select(t => t.color == Color.yellow));
        Assert.Equal("YOU WIN!", result.titleText.text);
        Assert.Equal(1, PlayerDataManager.inter.winCount);

        Do("click mainButton");
        EngineHost.Step();
        Assert.Equal(new[] { false, true, true }, GrayStars());
    }

    /// <summary>
    /// The ring target's mesh has a band per ring data, from its inner to outer radius, in
    /// the ring's colour.
    /// </summary>
    [Fact]
    public void RingTargetMeshHasABandPerRing()
    {
        Play(assets.trainingLevels[0]);
        ShootingTarget target = game.gameLevel.GetComponentInChildren<ShootingTarget>();
        Mesh mesh = target.roundTargetRenderer.GetComponent<MeshFilter>().sharedMesh;
        Assert.Same(target.transform, target.roundTargetRenderer.transform.parent);
        Vector3[] vertices = mesh.vertices;
        Color[] colors = mesh.colors;
        Assert.Equal(10 * 36 * 2, vertices.Length);
        Assert.Equal(10 * 36 * 6, mesh.triangles.Length);
        for (int band = 0; band < 10; band++)
        {
            Assert.Equal(band * 0.1f, vertices[band * 72 + 10].magnitude, 4);
            Assert.Equal(band * 0.1f + 0.1f, vertices[band * 72 + 11].magnitude, 4);
            Assert.Equal(target.GetRingData(band).color, colors[band * 72 + 11]);
        }
        Assert.Equal(Color.yellow, colors[0]);
        Assert.Equal(Color.white, colors[colors.Length - 1]);
    }
}
