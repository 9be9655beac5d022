using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using static Designer;

/// <summary>
/// The project's assets as the editor keeps them: prefabs under one inactive root kept across
/// scene loads (so they never run), and the ScriptableObjects and data that point at them.
/// </summary>
public class GameAssets
{
    /// <summary>
    /// The scene that every level loads.
    /// </summary>
    public const string GameSceneName = "Game";

    public readonly Transform root;
    /// <summary>
    /// Two of each; the first is unlocked from the start.
    /// </summary>
    public readonly List<ShootingGun> guns = new List<ShootingGun>();
    public readonly List<ShootingRedDot> scopes = new List<ShootingRedDot>();
    public readonly List<ShootingBullet> bullets = new List<ShootingBullet>();
    /// <summary>
    /// One per type, in the order of the BoosterType enum.
    /// </summary>
    public readonly List<ShootingGameBooster> boosters = new List<ShootingGameBooster>();
    /// <summary>
    /// Group 0: 5 bullets without, then with wind; group 1 the same with 30 seconds. Each needs
    /// the one before.
    /// </summary>
    public readonly List<GameLevel> trainingLevels = new List<GameLevel>();
    /// <summary>
    /// Group 0: one kill of any organ, then a head shot; group 1: two kills. Hunt level i needs
    /// training level i.
    /// </summary>
    public readonly List<GameLevel> huntLevels = new List<GameLevel>();
    public readonly GameLevel battleLevel;
    public readonly GameLevelManager trainingManager, huntManager;
    public readonly BattleStageManager stageManager;
    /// <summary>
    /// A coin item for each booster and one for gold, then a money item.
    /// </summary>
    public readonly List<StoreItemData> storeItems = new List<StoreItemData>();
    public readonly UI_GameLevel_LevelIcon levelIcon;
    public readonly UI_Hunt_GroupUI huntGroup;
    public readonly UI_Hunt_LevelUI huntLevel;
    public readonly UI_Arsenal_ItemUI arsenalCard;
    public readonly UI_Store_ItemUI storeCard;
    public readonly UI_StageRanking_ItemUI rankingRow;
    /// <summary>
    /// A star image that can be grayed.
    /// </summary>
    public readonly GameObject star;

    public GameAssets()
    {
        GameObject rootObject = new GameObject("Assets");
        rootObject.SetActive(false);
        Object.DontDestroyOnLoad(rootObject);
        root = rootObject.transform;

        bullets.Add(Bullet("StandardBullet", 30, 0, true));
        bullets.Add(Bullet("HeavyBullet", 60, 30, false));
        guns.Add(Gun("HuntingRifle", 20, 0, true));
        guns.Add(Gun("SniperRifle", 50, 500, false));
        scopes.Add(Scope("RedDot4x", 40, 0, true));
        scopes.Add(Scope("Scope8x", 80, 400, false));
        for (int i = 0; i < 3; i++)
        {
            ShootingGameBooster booster = Add<ShootingGameBooster>(root, (ShootingGameBooster.BoosterType)i + "Booster");
            booster.type = (ShootingGameBooster.BoosterType)i;
            booster.icon = Blank<Sprite>(booster.name);
            boosters.Add(booster);
            storeItems.Add(StoreItem(booster.type.ToString(), 1, 20, StoreItemData.StoreItemBuyType.Coin, booster));
        }
        storeItems.Add(StoreItem("Gold", 600, 500, StoreItemData.StoreItemBuyType.Coin, null));
        storeItems.Add(StoreItem("GoldPack", 10000, 6, StoreItemData.StoreItemBuyType.Money, null));

        for (int i = 0; i < 4; i++)
        {
            trainingLevels.Add(RingLevel("TrainingLevel" + (i + 1), i, i / 2, i % 2 * 5, i > 0 ? trainingLevels[i - 1] : null));
            if (i < 3)
            {
                huntLevels.Add(HuntLevel("HuntLevel" + (i + 1), i, i / 2, i == 1, i == 2 ? 2 : 1, trainingLevels[i]));
            }
        }
        Chain(trainingLevels);
        Chain(huntLevels);
        battleLevel = RingLevel("BattleLevel", 1, 2, 0, null);
        battleLevel.gameMode = ShootingGameMode.Battle;
        trainingManager = Manager(trainingLevels);
        huntManager = Manager(huntLevels);
        stageManager = Stages();

        levelIcon = UiPrefab<UI_GameLevel_LevelIcon>("LevelIcon", true);
        huntGroup = UiPrefab<UI_Hunt_GroupUI>("HuntGroup", true);
        huntLevel = UiPrefab<UI_Hunt_LevelUI>("HuntLevelIcon", true);
        arsenalCard = UiPrefab<UI_Arsenal_ItemUI>("ArsenalCard", true);
        storeCard = UiPrefab<UI_Store_ItemUI>("StoreCard", false);
        rankingRow = UiPrefab<UI_StageRanking_ItemUI>("RankingRow", false);
        star = Child(root, "Star", typeof(Image), typeof(GUI_Materials));
        star.GetComponent<Image>().sprite = Blank<Sprite>("Star");
    }

    /// <summary>
    /// A UI item: an Image (with a GUI_Button when it is clicked itself) and GUI_Materials, its
    /// fields wired with placeholders.
    /// </summary>
    T UiPrefab<T>(string name, bool clickable) where T : Component
    {
        GameObject go = clickable ? Button(root, name, "").gameObject : Add<Image>(root, name).gameObject;
        go.AddComponent<GUI_Materials>();
        return Wire(go.AddComponent<T>());
    }

    T Item<T>(string name, int price, bool unlocked) where T : ShootingItem
    {
        T item = Add<T>(root, name);
        item.uiModel = Child(root, name + "Model");
        item.icon = Blank<Sprite>(name + "Icon");
        item.price = price;
        Set(item, "unlock", unlocked);
        return item;
    }

    static ShootingPropertyValue Property(string name, float value)
    {
        return new ShootingPropertyValue { name = name, icon = Blank<Sprite>(name), value = value };
    }

    ShootingBullet Bullet(string name, float windResistance, int price, bool unlocked)
    {
        ShootingBullet bullet = Item<ShootingBullet>(name, price, unlocked);
        bullet.windResistance = Property("Wind Resistance", windResistance);
        return bullet;
    }

    /// <summary>
    /// A gun with its muzzle ahead and the scope mount on top; it fires the first bullet.
    /// </summary>
    ShootingGun Gun(string name, float power, int price, bool unlocked)
    {
        ShootingGun gun = Item<ShootingGun>(name, price, unlocked);
        gun.gameObject.AddComponent<GunToAimTween>();
        gun.firePosition = Add<Transform>(gun.transform, "FirePosition", new Vector3(0, 0.03f, 0.8f));
        gun.redDotPosition = Add<Transform>(gun.transform, "RedDotPosition", new Vector3(0, 0.08f, 0.1f));
        gun.hand = Add<Transform>(gun.transform, "Hand", new Vector3(0, -0.05f, -0.1f));
        gun.bullet = bullets[0];
        gun.power = Property("Power", power);
        return Wire(gun);
    }

    /// <summary>
    /// A scope: the lens is a quad in its local XZ plane turned to face the eye, under a mask
    /// that shrinks away while the gun is raised.
    /// </summary>
    ShootingRedDot Scope(string name, float zoom, int price, bool unlocked)
    {
        ShootingRedDot scope = Item<ShootingRedDot>(name, price, unlocked);
        scope.zoom = Property("Zoom", zoom);
        scope.lens = Add<MeshRenderer>(scope.transform, "Lens", new Vector3(0, 0, -0.1f));
        scope.lens.transform.localEulerAngles = new Vector3(-90, 0, 0);
        scope.lens.sharedMaterial = Blank<Material>(name + "Lens");
        Mesh quad = new Mesh();
        quad.vertices = new[] { new Vector3(-0.02f, 0, -0.02f), new Vector3(0.02f, 0, -0.02f), new Vector3(-0.02f, 0, 0.02f),
            new Vector3(0.02f, 0, 0.02f) };
        quad.uv = new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1) };
        quad.triangles = new[] { 0, 2, 1, 2, 3, 1 };
        scope.lens.gameObject.AddComponent<MeshFilter>().sharedMesh = quad;
        scope.lensMast = Add<MeshRenderer>(scope.lens.transform, "LensMask");
        scope.lensMast.sharedMaterial = Blank<Material>(name + "Mask");
        Tween(scope.lensMast.gameObject, Cyvotor_TweenRuntime.TweenType.Scale, Vector3.one, Vector3.zero);
        return scope;
    }

    GameLevel Level(string name, int id, int group, ShootingGameGoalType goal, int[] starScores, GameLevel premise)
    {
        GameLevel level = Add<GameLevel>(root, name);
        level.levelID = id;
        level.myGroupID = group;
        level.goalType = goal;
        level.starScores = starScores;
        level.unlockPremise = premise;
        level.loadSceneName = GameSceneName;
        return level;
    }

    /// <summary>
    /// A score level: one ring target 25 ahead on the crosshair, rings 10 (centre) to 1 over a
    /// radius of 1; group 0 has 5 bullets, group 1 30 seconds, a battle (group 2) no limit of its own.
    /// </summary>
    GameLevel RingLevel(string name, int id, int group, float wind, GameLevel premise)
    {
        bool timed = group == 1;
        GameLevel level = Level(name, id, group, ShootingGameGoalType.Score, timed ? new[] { 30, 60, 90 } : new[] { 20, 35, 45 }, premise);
        level.limitType = timed ? ShootingGameLimitType.Time : ShootingGameLimitType.Bullet;
        level.bulletLimit = group == 0 ? 5 : 0;
        level.timeLimit = timed ? 30 : 0;
        level.haveWind = wind > 0;
        level.maxWindIntensity = wind;
        ShootingTargetSetting setting = Add<ShootingTargetSetting>(level.transform, "Targets");
        ShootingTarget target = Add<ShootingTarget>(setting.transform, "Target", new Vector3(0, 0, 25));
        target.targetType = ShootingTargetType.Ring;
        target.targetRadius = 1;
        target.roundMaterial = Blank<Material>("TargetRings");
        List<ShootingTarget.RingData> rings = new List<ShootingTarget.RingData>();
        Color[] colors = { Color.yellow, Color.red, Color.blue, Color.black, Color.white };
        for (int ring = 10; ring >= 1; ring--)
        {
            rings.Add(new ShootingTarget.RingData { ring = ring, color = colors[(10 - ring) / 2] });
        }
        Set(target, "ringDatas", rings);
        target.gameObject.AddComponent<BoxCollider>().size = new Vector3(2, 2, 0.1f);
        Serialize(target).AddRoundTargetRenderer();
        setting.moveTran = target.transform;
        return level;
    }

    /// <summary>
    /// A kill level with two more bullets than kills: deer in a live area ahead, the first with
    /// its head on the crosshair and its body behind, and a hide area off to the right.
    /// </summary>
    GameLevel HuntLevel(string name, int id, int group, bool headShot, int kills, GameLevel premise)
    {
        GameLevel level = Level(name, id, group, ShootingGameGoalType.Kill, new[] { 100, 200, 300 }, premise);
        level.bulletLimit = kills + 2;
        level.killGoalData = new KillGoalData { killCount = kills, isFixedOrgan = headShot, fixedOrgan = ShootingOrganTargetType.Head };
        ShootingTargetSetting setting = Add<ShootingTargetSetting>(level.transform, "Animals");
        Vector3 leg = new Vector3(0.15f, 0.6f, 0.15f);
        for (int i = 0; i < kills; i++)
        {
            ShootingCharacters deer = Add<ShootingCharacters>(setting.transform, "Deer", new Vector3(i * 3, -1.5f, 25));
            deer.gameObject.AddComponent<NavMeshAgent>();
            deer.gameObject.AddComponent<Animator>();
            Organ(deer, ShootingOrganTargetType.Head, new Vector3(0, 1.5f, 0), new Vector3(0.4f, 0.4f, 0.5f));
            Organ(deer, ShootingOrganTargetType.Neck, new Vector3(0, 1.1f, 0.3f), new Vector3(0.3f, 0.4f, 0.3f));
            Organ(deer, ShootingOrganTargetType.Body, new Vector3(0, 0.9f, 1.1f), new Vector3(0.8f, 0.6f, 1.4f));
            Organ(deer, ShootingOrganTargetType.LeftArm, new Vector3(-0.25f, 0.3f, 0.5f), leg);
            Organ(deer, ShootingOrganTargetType.RightArm, new Vector3(0.25f, 0.3f, 0.5f), leg);
            Organ(deer, ShootingOrganTargetType.LeftLeg, new Vector3(-0.25f, 0.3f, 1.7f), leg);
            Organ(deer, ShootingOrganTargetType.RightLeg, new Vector3(0.25f, 0.3f, 1.7f), leg);
            setting.moveTran = deer.transform;
        }
        Area(level, ShootingCharactersArea.AreaType.Live, new Vector3(0, -1.5f, 25));
        Area(level, ShootingCharactersArea.AreaType.Hide, new Vector3(30, -1.5f, 45));
        return level;
    }

    static void Organ(ShootingCharacters deer, ShootingOrganTargetType organ, Vector3 position, Vector3 size)
    {
        ShootingTarget target = Add<ShootingTarget>(deer.transform, organ.ToString(), position);
        target.targetType = ShootingTargetType.Organs;
        Set(target, "m_organTargetType", organ);
        target.gameObject.AddComponent<BoxCollider>().size = size;
        Serialize(target);
    }

    static void Area(GameLevel level, ShootingCharactersArea.AreaType type, Vector3 position)
    {
        ShootingCharactersArea area = Add<ShootingCharactersArea>(level.transform, type + "Area", position);
        area.areaType = type;
        area.size = new Vector3(4, 0, 4);
    }

    static void Chain(List<GameLevel> levels)
    {
        for (int i = 1; i < levels.Count; i++)
        {
            levels[i - 1].nextLevel = levels[i];
        }
    }

    /// <summary>
    /// The levels grouped by their myGroupID.
    /// </summary>
    static GameLevelManager Manager(List<GameLevel> levels)
    {
        GameLevelManager manager = ScriptableObject.CreateInstance<GameLevelManager>();
        manager.groups = new List<GameLevelGroup>();
        foreach (GameLevel level in levels)
        {
            if (level.myGroupID == manager.groups.Count)
            {
                manager.groups.Add(new GameLevelGroup());
            }
            manager.groups[level.myGroupID].levels.Add(level);
        }
        return manager;
    }

    /// <summary>
    /// Bronze Ⅰ-Ⅳ, Silver Ⅰ-Ⅳ and Gold Ⅰ-Ⅴ, 3 stars each but the last, which takes every win left.
    /// </summary>
    static BattleStageManager Stages()
    {
        BattleStageManager manager = ScriptableObject.CreateInstance<BattleStageManager>();
        manager.battleStages = new List<BattleStage>();
        string[] ranks = { "Bronze", "Silver", "Gold" };
        int id = 0;
        for (int r = 0; r < ranks.Length; r++)
        {
            BattleStage battleStage = new BattleStage();
            Set(battleStage, "m_name", new Jun_MultiLanguage { text = ranks[r] });
            List<BattleStage.Stage> stages = new List<BattleStage.Stage>();
            for (int i = 0; i < (r == 2 ? 5 : 4); i++)
            {
                BattleStage.Stage stage = new BattleStage.Stage();
                string stageName = ranks[r] + " " + "ⅠⅡⅢⅣⅤ"[i];
                Set(stage, "m_stageID", r);
                Set(stage, "m_id", id++);
                Set(stage, "m_starCount", stageName == "Gold Ⅴ" ? 0 : 3);
                Set(stage, "m_icon", Blank<Sprite>(stageName));
                Set(stage, "m_name", new Jun_MultiLanguage { text = stageName });
                stages.Add(stage);
            }
            Set(battleStage, "m_stages", stages);
            manager.battleStages.Add(battleStage);
        }
        return manager;
    }

    static StoreItemData StoreItem(string name, int count, int price, StoreItemData.StoreItemBuyType buyType, ShootingGameBooster booster)
    {
        return new StoreItemData { name = name, icon = Blank<Sprite>(name), count = count, price = price, buyType = buyType,
            booster = booster };
    }
}
