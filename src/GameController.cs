using UnityEngine;

/// <summary>
/// Core of the game scene: clones the level chosen in the menu, counts shots, score, kills, time
/// and battle turns, draws the wind, and ends the level. The HUD follows its events.
/// </summary>
public class GameController : Cyvotor_ComponentSingletonObject<GameController>
{
    public enum GameStatus
    {
        Gaming,
        LevelComplete,
        LevelLose
    }

    public delegate void OnWindUpdate(Vector3 dir, float intensity);
    public OnWindUpdate onWindUpdate;
    public delegate void OnFired(FireData data);
    public OnFired onFired;
    public delegate void OnAlert();
    public OnAlert onAlert;
    public delegate void OnGameStatusChange(GameStatus changeStatus);
    public OnGameStatusChange onGameStatusChange;
    public delegate void OnBattleRoundUpdate(int round);
    public OnBattleRoundUpdate onBattleRoundUpdate;
    public delegate void OnPlayerChange(ShootingPlayer changePlayer);
    public OnPlayerChange onPlayerChange;

    /// <summary>
    /// Chosen in the menu before the game scene loads; the player and opponent come from the
    /// battle lobby.
    /// </summary>
    public static GameLevel gameLevelPrefab;
    public static ShootingGun gunPrefab;
    public static ShootingRedDot redDotPrefab;
    public static ShootingBullet bulletPrefab;
    public static ShootingPlayer mPlayer;
    public static ShootingPlayer oPlayer;

    /// <summary>
    /// A battle has 3 rounds of 5 sets, each set one shot per player.
    /// </summary>
    private const int battleRounds = 3;
    private const int battleSets = 5;

    private GameStatus m_gameStatus = GameStatus.Gaming;
    public GameStatus gameStatus
    {
        get { return m_gameStatus; }
        set
        {
            m_gameStatus = value;
            if (onGameStatusChange != null) onGameStatusChange(value);
        }
    }

    private GameLevel m_gameLevel;
    public GameLevel gameLevel
    {
        get { return m_gameLevel; }
    }

    private GamingData m_gamingData = new GamingData();
    public GamingData gamingData
    {
        get { return m_gamingData; }
    }

    private ShootingTargetSetting m_targetSetting;
    public ShootingTargetSetting targetSetting
    {
        get { return m_targetSetting; }
    }

    private ShootingWind m_gameWind;
    /// <summary>
    /// Null when the level has no wind or it was cleared by the booster.
    /// </summary>
    public ShootingWind gameWind
    {
        get { return m_gameWind; }
    }

    public bool haveWind
    {
        get { return m_gameWind != null; }
    }

    private ShootingPlayerController playerController;
    /// <summary>
    /// The level's animals, found once: they stay in the level, dead or run out.
    /// </summary>
    private ShootingCharacters[] characters;
    private bool isPlayStarted;

    public override void Awake()
    {
        SetInstance(this);
        m_gameLevel = Instantiate(gameLevelPrefab);
        m_gameLevel.LoadData();
        m_targetSetting = m_gameLevel.GetComponentInChildren<ShootingTargetSetting>();
        characters = m_gameLevel.GetComponentsInChildren<ShootingCharacters>();
        if (m_gameLevel.haveWind) m_gameWind = new ShootingWind();
        m_gamingData.maxKillCount = m_gameLevel.killGoalData.killCount;
        m_gamingData.gameTimeFloatLeft = m_gameLevel.timeLimit;
        m_gamingData.gameTimeLeft = Mathf.CeilToInt(m_gameLevel.timeLimit);

        if (m_gameLevel.gameMode == ShootingGameMode.Battle)
        {
            // Without the lobby the players are missing, so they are made here.
            if (mPlayer == null)
            {
                mPlayer = new ShootingPlayer();
                mPlayer.SetRandomName();
            }
            if (oPlayer == null)
            {
                oPlayer = new ShootingPlayer();
                oPlayer.SetRandomName();
            }
            m_gamingData.roundLeft = battleRounds;
            m_gamingData.currentPlayer = mPlayer;
            StartBattleRound();
        }
    }

    /// <summary>
    /// Every Awake of the scene has run here, so the player controller's instance is set.
    /// </summary>
    void Start()
    {
        playerController = ShootingPlayerController.instance;
        playerController.onFire += Handle_OnFire;
    }

    void Update()
    {
        if (gameStatus != GameStatus.Gaming) return;

        // The first wind and turn are raised in the first Update, after every Start has
        // subscribed the HUD.
        if (!isPlayStarted)
        {
            isPlayStarted = true;
            NewWind();
            if (gameLevel.gameMode == ShootingGameMode.Battle) SetCurrentPlayer(mPlayer);
        }
        if (gameLevel.gameMode == ShootingGameMode.Battle) return;

        if (gameLevel.limitType == ShootingGameLimitType.Time)
        {
            // Scaled time: pause stops the clock and slow motion slows it.
            gamingData.gameTimeFloatLeft = Mathf.Max(gamingData.gameTimeFloatLeft - Time.deltaTime, 0);
            gamingData.gameTimeLeft = Mathf.CeilToInt(gamingData.gameTimeFloatLeft);
            if (gamingData.gameTimeFloatLeft <= 0)
            {
                EndLevel();
                return;
            }
        }

        // Checked only while no shot is under way, so a shot's replay ends before the loss.
        if (gameLevel.goalType == ShootingGameGoalType.Kill && playerController.isPlayerControlStatus && IsCharactersGone())
        {
            EndLevel();
        }
    }

    /// <summary>
    /// Follows each shot of the player controller, the AI's included.
    /// </summary>
    private void Handle_OnFire(FireData data)
    {
        gamingData.fireCount += 1;
        if (gameLevel.gameMode == ShootingGameMode.Battle)
        {
            gamingData.setFireCount += 1;
            gamingData.currentPlayer.AddRoundScore(gamingData.roundCount, data.ring);
        }
        else if (gameLevel.goalType == ShootingGameGoalType.Score)
        {
            gamingData.gameScore += playerController.useScoreBouns ? data.ring * 2 : data.ring;
        }
        else
        {
            // The shot is heard by every animal; Alert() leaves dead ones alone.
            for (int i = 0; i < characters.Length; i++)
            {
                characters[i].Alert();
            }
            if (onAlert != null) onAlert();
        }
        if (onFired != null) onFired(data);
    }

    public void ClearWind()
    {
        m_gameWind = null;
    }

    /// <summary>
    /// A kill counts when the goal has no fixed organ or the organ is that one: 100 points each.
    /// </summary>
    public void KillTarget(ShootingCharacters character, ShootingOrganTargetType organ)
    {
        if (gameLevel.killGoalData.isFixedOrgan && gameLevel.killGoalData.fixedOrgan != organ) return;
        gamingData.curKillCout += 1;
        gamingData.gameScore += 100;
    }

    /// <summary>
    /// Called by the player controller once a shot is over: alerted and hit animals flee, the
    /// level ends or the battle turn passes, then a new wind blows.
    /// </summary>
    public void NextRound()
    {
        if (gameStatus != GameStatus.Gaming) return;

        for (int i = 0; i < characters.Length; i++)
        {
            ShootingCharacters.CharactersStatus status = characters[i].status;
            if (status == ShootingCharacters.CharactersStatus.Alert || status == ShootingCharacters.CharactersStatus.Run)
            {
                characters[i].Run();
            }
        }

        if (gameLevel.gameMode == ShootingGameMode.Battle)
        {
            NextBattleTurn();
            if (gameStatus != GameStatus.Gaming) return;
        }
        else if (IsKillGoalReached()
            || (gameLevel.limitType == ShootingGameLimitType.Bullet && gamingData.fireCount >= gameLevel.bulletLimit)
            || (gameLevel.goalType == ShootingGameGoalType.Kill && IsCharactersGone()))
        {
            EndLevel();
            return;
        }
        NewWind();
    }

    private void NewWind()
    {
        if (m_gameWind == null) return;
        m_gameWind.direction = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0).normalized;
        m_gameWind.intensity = Random.Range(0f, gameLevel.maxWindIntensity);
        if (onWindUpdate != null) onWindUpdate(m_gameWind.direction, m_gameWind.intensity);
    }

    private bool IsKillGoalReached()
    {
        return gameLevel.goalType == ShootingGameGoalType.Kill && gamingData.curKillCout >= gamingData.maxKillCount;
    }

    /// <summary>
    /// True when every animal of the level is dead or has run out.
    /// </summary>
    private bool IsCharactersGone()
    {
        for (int i = 0; i < characters.Length; i++)
        {
            if (characters[i].status != ShootingCharacters.CharactersStatus.Dead && !characters[i].isRunOut) return false;
        }
        return true;
    }

    /// <summary>
    /// After your shot the AI aims; after the AI's shot the set is over, and after 5 sets the
    /// round.
    /// </summary>
    private void NextBattleTurn()
    {
        if (gamingData.currentPlayer == mPlayer)
        {
            SetCurrentPlayer(oPlayer);
            playerController.AIAim();
            return;
        }
        if (gamingData.setFireCount >= battleSets * 2)
        {
            int round = gamingData.roundCount;
            ShootingPlayer.RoundData mRoundData = mPlayer.GetRoundData(round);
            ShootingPlayer.RoundData oRoundData = oPlayer.GetRoundData(round);
            mRoundData.isWin = mRoundData.score > oRoundData.score;
            oRoundData.isWin = oRoundData.score > mRoundData.score;
            if (onBattleRoundUpdate != null) onBattleRoundUpdate(round);
            gamingData.roundCount += 1;
            gamingData.roundLeft = battleRounds - gamingData.roundCount;
            gamingData.setFireCount = 0;
            if (gamingData.roundCount >= battleRounds)
            {
                EndLevel();
                return;
            }
            StartBattleRound();
        }
        SetCurrentPlayer(mPlayer);
    }

    /// <summary>
    /// Both players hold data for the round from its start, since the UI reads it unchecked.
    /// </summary>
    private void StartBattleRound()
    {
        mPlayer.AddRoundScore(gamingData.roundCount, 0);
        oPlayer.AddRoundScore(gamingData.roundCount, 0);
    }

    private void SetCurrentPlayer(ShootingPlayer player)
    {
        gamingData.currentPlayer = player;
        if (onPlayerChange != null) onPlayerChange(player);
    }

    private int GetBattleWins(ShootingPlayer player)
    {
        int wins = 0;
        for (int i = 0; i < battleRounds; i++)
        {
            ShootingPlayer.RoundData roundData = player.GetRoundData(i);
            if (roundData != null && roundData.isWin) wins++;
        }
        return wins;
    }

    /// <summary>
    /// Can run again after the lose screen's video resumes play. A completed level is saved with
    /// at least one star and pays gameScore gold and 10 exp per star; a battle always completes
    /// and a won one adds a win.
    /// </summary>
    private void EndLevel()
    {
        bool isComplete = true;
        if (gameLevel.gameMode == ShootingGameMode.Battle)
        {
            if (GetBattleWins(mPlayer) > GetBattleWins(oPlayer)) PlayerDataManager.inter.winCount += 1;
        }
        else
        {
            gamingData.starLevel = 0;
            for (int star = 1; star <= 3; star++)
            {
                if (gamingData.gameScore >= gameLevel.GetStarScore(star)) gamingData.starLevel++;
            }
            isComplete = IsKillGoalReached() || (gameLevel.goalType == ShootingGameGoalType.Score && gamingData.starLevel >= 1);
            if (isComplete)
            {
                gamingData.starLevel = Mathf.Max(gamingData.starLevel, 1);
                gameLevel.SaveData(gamingData.starLevel, gamingData.gameScore);
                gamingData.rewardCoin = gamingData.gameScore;
                PlayerDataManager.inter.gold += gamingData.rewardCoin;
                gamingData.rewardExp = gamingData.starLevel * 10;
                PlayerDataManager.inter.AddExp(gamingData.rewardExp);
            }
        }
        // A time-out can come during a slow-motion shot.
        Time.timeScale = 1f;
        playerController.enabled = false;
        gameStatus = isComplete ? GameStatus.LevelComplete : GameStatus.LevelLose;
    }
}
