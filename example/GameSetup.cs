using UnityEngine;

/// <summary>
/// The start of the program, in place of the engine's player: a clean engine, the assets built
/// once, the two scenes registered, and the main menu "Level" loaded. Tests start from here too.
/// </summary>
public static class GameSetup
{
    /// <summary>
    /// The main menu scene, loaded by name by the game itself.
    /// </summary>
    public const string MenuSceneName = "Level";

    /// <summary>
    /// The assets of the last Start.
    /// </summary>
    public static GameAssets assets { get; private set; }

    /// <summary>
    /// Starts the game afresh (PlayerPrefs are kept) with the main menu loaded; no frame has run.
    /// </summary>
    public static void Start()
    {
        EngineHost.Reset();
        // Statics start empty in a new player; the menu fills the chosen items and level again.
        GameController.gameLevelPrefab = null;
        GameController.gunPrefab = null;
        GameController.redDotPrefab = null;
        GameController.bulletPrefab = null;
        GameController.mPlayer = null;
        GameController.oPlayer = null;
        assets = new GameAssets();
        GameAssets built = assets;
        EngineHost.RegisterScene(MenuSceneName, () => MenuScene.Build(built));
        EngineHost.RegisterScene(GameAssets.GameSceneName, () => GameScene.Build(built));
        EngineHost.LoadScene(MenuSceneName);
    }

    /// <summary>
    /// Starts the game and goes straight to the game scene with that level, as the menu's Play
    /// does.
    /// </summary>
    public static void StartLevel(GameLevel level)
    {
        GameController.gameLevelPrefab = level;
        EngineHost.LoadScene(level.loadSceneName);
    }
}
