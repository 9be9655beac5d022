using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using GameStatus = GameController.GameStatus;
using Organ = ShootingOrganTargetType;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests : GameTest
{
    static void AssertNear(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).magnitude < 1e-3f, "expected " + expected + ", was " + actual);
    }

    /// <summary>
    /// ShootingTarget.GetRing: equal bands over the radius, 0 past the rim, a mesh target's own
    /// score; GetRingPosition: zero for a ring the target lacks.
    /// </summary>
    [Fact]
    public void RingBandsAndRingPositions()
    {
        Play(assets.trainingLevels[0]);
        ShootingTarget target = game.gameLevel.GetComponentInChildren<ShootingTarget>();
        Vector3 centre = target.transform.position;
        Func<float, int> ringAt = r => target.GetRing(centre + new Vector3(r * 0.6f, r * 0.8f, 0));
        Assert.Equal(new[] { 8, 1, 0 }, new[] { 0.25f, 0.95f, 1.05f }.Select(ringAt));
        Assert.Equal(Vector3.zero, target.GetRingPosition(12));

        target.targetRadius = 2;
        Assert.Equal(9, ringAt(0.25f));
        target.targetType = ShootingTargetType.Mesh;
        target.score = 7;
        Assert.Equal(7, ringAt(5));
    }

    /// <summary>
    /// ShootingCharacters.GetHitLife: vital organs kill, the body takes 50, legs 30, never below 0;
    /// a kill by another organ than the fixed one does not count, and with every animal dead the
    /// level ends, completed only when the goal was met.
    /// </summary>
    [Fact]
    public void OrganLifeAndFixedOrganKills()
    {
        Play(assets.huntLevels[1]);
        ShootingCharacters deer = game.gameLevel.GetComponentInChildren<ShootingCharacters>();
        ShootingTarget[] organs = deer.GetComponentsInChildren<ShootingTarget>();
        Func<Organ, ShootingTarget> organ = type => organs.First(t => t.organTargetType == type);
        Organ[] all = { Organ.Head, Organ.Neck, Organ.Body, Organ.LeftArm, Organ.RightArm, Organ.LeftLeg, Organ.RightLeg };
        Assert.Equal(new[] { 0, 0, 50, 70, 70, 70, 70 }, all.Select(o => deer.GetHitLife(organ(o))));

        organ(Organ.Body).BulletHit(organ(Organ.Body).transform.position);
        Assert.Equal(50, deer.life);
        Assert.Equal(ShootingCharacters.CharactersStatus.Run, deer.status);
        organ(Organ.LeftLeg).BulletHit(organ(Organ.LeftLeg).transform.position);
        Assert.Equal(0, deer.GetHitLife(organ(Organ.RightLeg)));
        organ(Organ.RightLeg).BulletHit(organ(Organ.RightLeg).transform.position);
        Assert.Equal(ShootingCharacters.CharactersStatus.Dead, deer.status);
        Assert.False(organ(Organ.Head).gameObject.activeSelf);
        Assert.Equal(0, game.gamingData.curKillCout);
        EngineHost.Step();
        Assert.Equal(GameStatus.LevelLose, game.gameStatus);

        Play(assets.huntLevels[1]);
        game.KillTarget(game.gameLevel.GetComponentInChildren<ShootingCharacters>(), Organ.Head);
        Assert.Equal(100, game.gamingData.gameScore);
        game.NextRound();
        Assert.Equal(GameStatus.LevelComplete, game.gameStatus);
    }

    /// <summary>
    /// The fire data: wind bends the ray less by the bullet's resistance percent; hits are sorted
    /// nearest first (the ground, made first, lies behind the target); a first hit that is no
    /// target is a miss at that point, at most 50 away.
    /// </summary>
    [Fact]
    public void FireDataBendsWithWindAndSortsHits()
    {
        Play(assets.trainingLevels[1]);
        Aim();
        game.gameWind.direction = Vector3.right;
        game.gameWind.intensity = 7;
        EngineHost.Step();
        Assert.Equal(4, player.fireData.ring);
        AssertNear(new Vector3(24.95f * 4.9f / 200, 0, 24.95f), player.fireData.GetHitPosition(0));
        game.ClearWind();
        Release();

        Recenter();
        Look(0, -2.2f);
        Aim();
        FireData data = player.fireData;
        Assert.Single(data.targets);
        Assert.Equal(1, data.ring);
        AssertNear(new Vector3(0, -24.95f * Mathf.Tan(2.2f * Mathf.Deg2Rad), 24.95f), data.GetHitPosition(0));
        Release();

        Recenter();
        Look(10, -1.5f);
        Aim();
        data = player.fireData;
        Assert.True(data.isMiss);
        Assert.Equal(50, data.GetHitPosition(0).magnitude, 3);
        Assert.True(data.GetHitPosition(0).y < -1);
        Assert.Equal(Vector3.zero, data.GetHitPosition(1));
        Release();
        Assert.Equal("未", Text("HitScore"));
    }

    /// <summary>
    /// The AI's ring odds: always 7 to 10, its shot hits, and each ring comes as often as its
    /// weight gives, so a higher level draws 10 more often.
    /// </summary>
    [Fact]
    public void AiRingOddsStayWithinSevenToTen()
    {
        Play(assets.battleLevel);
        List<FireData> shots = new List<FireData>();
        game.onFired += shots.Add;
        Shoot();
        RunUntil(() => shots.Count == 2);
        Assert.False(shots[1].isMiss);
        Assert.InRange(shots[1].ring, 7, 10);

        MethodInfo draw = typeof(ShootingPlayerController).GetMethod("GetAIFireRing", BindingFlags.Instance | BindingFlags.NonPublic);
        foreach (int level in new[] { 0, 5 })
        {
            game.gameLevel.levelID = level;
            int[] rings = Enumerable.Range(0, 2000).Select(i => (int)draw.Invoke(player, null)).ToArray();
            Assert.All(rings, ring => Assert.InRange(ring, 7, 10));
            float l = level * level;
            float seven = 8 / (l + 8), eight = 9 / (l + 7), nine = 10 / (l + 6), ten = (level * 2 + 8) / 12f;
            float[] weights = { seven, eight, nine, ten };
            for (int ring = 7; ring <= 10; ring++)
            {
                Assert.Equal(weights[ring - 7] / weights.Sum(), rings.Count(r => r == ring) / 2000f, 1);
            }
        }
    }

    /// <summary>
    /// BattleStageManager.GetStage: each stage takes its star count of wins, the boundary win
    /// stays, wins past the end stay in the last stage, and no stage gives null.
    /// </summary>
    [Fact]
    public void StageLookup()
    {
        BattleStageManager stages = assets.stageManager;
        Func<int, string> stage = wins => stages.GetStage(wins, out int stars)?.name + " " + stars;
        Assert.Equal("青铜Ⅰ 3", stage(3));
        stages.battleStages.RemoveAt(2);
        Assert.Equal("白银Ⅳ 9", stage(30));
        stages.battleStages.Clear();
        Assert.Equal(" 5", stage(5));
    }

    /// <summary>
    /// GameLevel: unlocked with no premise or a starred premise; a save keeps the best stars and
    /// score apart, under a key of goal type, group and id; the next level is the last one itself.
    /// </summary>
    [Fact]
    public void LevelUnlocksAndSavedStars()
    {
        GameLevel first = assets.trainingLevels[0], second = assets.trainingLevels[1], last = assets.trainingLevels[3];
        Assert.True(first.isUnlock);
        Assert.False(second.isUnlock);
        first.SaveData(1, 40);
        first.SaveData(2, 30);
        first.LoadData();
        Assert.Equal(new[] { 2, 40 }, new[] { first.starCount, first.bestScore });
        assets.huntLevels[0].LoadData();
        Assert.Equal(0, assets.huntLevels[0].starCount);
        Assert.Same(second, first.GetNextLevel());
        Assert.Same(last, last.GetNextLevel());
    }

    /// <summary>
    /// Booster counts never go below 0; a booster at 0 is gray and does nothing.
    /// </summary>
    [Fact]
    public void BoosterCountsClampAndZeroIsGray()
    {
        ShootingGameBooster zoom = assets.boosters[1];
        zoom.ChangeCount(-1);
        Assert.Equal(0, zoom.count);
        zoom.ChangeCount(3);
        zoom.ChangeCount(-5);
        Assert.Equal(0, zoom.count);

        Play(assets.trainingLevels[1]);
        Assert.False(Find<UI_GameUI_GameBoosterUI>("ClearWindButton").countUI.activeSelf);
        Do("click ClearWindButton");
        Assert.NotNull(game.gameWind);
        Assert.True(Active("WindUI"));
    }

    /// <summary>
    /// ShootingItem: an item ticked unlocked always is; a bought one is saved under its own name
    /// and loaded by the next start.
    /// </summary>
    [Fact]
    public void ItemUnlockKeys()
    {
        assets.guns[0].Load();
        assets.guns[1].Load();
        Assert.True(assets.guns[0].isUnlock);
        Assert.False(assets.guns[1].isUnlock);
        assets.guns[1].Unlock();
        Restart();
        assets.guns[1].Load();
        assets.scopes[1].Load();
        Assert.True(assets.guns[1].isUnlock);
        Assert.False(assets.scopes[1].isUnlock);
    }

    /// <summary>
    /// GameController's battle rounds: the higher round score wins the round, a tie wins neither,
    /// rounds left count down, after 3 rounds the level completes, and a drawn battle adds no win.
    /// </summary>
    [Fact]
    public void BattleRoundsAndTheWinCount()
    {
        Play(assets.battleLevel);
        List<int> rounds = new List<int>();
        game.onBattleRoundUpdate += rounds.Add;
        Battle(10, 9);
        Assert.Equal(2, game.gamingData.roundLeft);
        Battle(8, 8);
        Func<ShootingPlayer, bool[]> won = p => new[] { p.GetRoundData(0).isWin, p.GetRoundData(1).isWin };
        Assert.Equal(new[] { true, false }, won(GameController.mPlayer));
        Assert.Equal(new[] { false, false }, won(GameController.oPlayer));
        Assert.Equal(GameStatus.Gaming, game.gameStatus);
        Battle(7, 10);
        Assert.Equal(new[] { 0, 1, 2 }, rounds);
        Assert.Equal(GameStatus.LevelComplete, game.gameStatus);
        Assert.Equal(0, PlayerDataManager.inter.winCount);
        RunUntil(() => Active("BattleCompleteUI"), 2);
        UI_Game_BattleCompleteUI result = Find<UI_Game_BattleCompleteUI>("BattleCompleteUI");
        Assert.Equal(new[] { "1:1", "LEVEL THE SCORE" }, new[] { result.scoreText.text, result.titleText.text });
    }

    /// <summary>
    /// Five sets of one shot each, yours then the AI's, as the player controller reports them.
    /// </summary>
    static void Battle(int mine, int theirs)
    {
        for (int set = 0; set < 5; set++)
        {
            Assert.Same(GameController.mPlayer, game.gamingData.currentPlayer);
            player.onFire(new FireData { ring = mine });
            game.NextRound();
            Assert.Same(GameController.oPlayer, game.gamingData.currentPlayer);
            player.onFire(new FireData { ring = theirs });
            game.NextRound();
        }
    }

    /// <summary>
    /// Animals wander to points of their live area; with no area of a kind the point is zero.
    /// </summary>
    [Fact]
    public void AnimalsWanderInTheirLiveArea()
    {
        Play(assets.huntLevels[0]);
        ShootingCharacters deer = game.gameLevel.GetComponentInChildren<ShootingCharacters>();
        Vector3 start = deer.transform.position;
        EngineHost.Run(25);
        Assert.NotEqual(start, deer.transform.position);
        Assert.InRange(deer.transform.position.x, -2f, 2f);
        Assert.InRange(deer.transform.position.z, 23f, 27f);
        Assert.Equal(ShootingCharacters.CharactersStatus.Idle, deer.status);
        Vector3 none = ShootingCharactersArea.GetRandomPoint(ShootingCharactersArea.AreaType.Live, ShootingCharacters.CharactersType.Flying);
        Assert.Equal(Vector3.zero, none);
    }
}
