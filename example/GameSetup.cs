using System.Reflection;
using UnityEngine;

/// <summary>
/// The start of the program, in place of the engine's player: a clean engine, the assets built
/// once, the two scenes registered, and the main menu "Level" loaded. Tests start from here too.
/// </summary>
public static class GameSetup
{
    /// <summary>
    /// The main menu scene, which the game itself loads by this name.
    /// </summary>
    public const string MenuSceneName = "Level";

    /// <summary>
    /// The assets of the last Start.
    /// </summary>
    public static GameAssets assets { get; private set; }

    /// <summary>
    /// Starts the game afresh, as a new player would (PlayerPrefs are kept), with the main menu
    /// loaded and no frame run yet.
    /// </summary>
    public static void Start()
    {
        EngineHost.Reset();
        // The statics a new player starts with: nothing chosen yet, the Battle tab selected.
        GameController.gameLevelPrefab = null;
        GameController.gunPrefab = null;
        GameController.redDotPrefab = null;
        GameController.bulletPrefab = null;
        GameController.mPlayer = null;
        GameController.oPlayer = null;
        FieldInfo selectedTab = typeof(UI_ButtonTabGroup).GetField("m_currentButtonID", BindingFlags.Static | BindingFlags.NonPublic);
        selectedTab.SetValue(null, UI_ButtonTab.UIType.Battle);
        GameAssets built = assets = new GameAssets();
        EngineHost.RegisterScene(MenuSceneName, () => MenuScene.Build(built));
        EngineHost.RegisterScene(GameAssets.GameSceneName, () => GameScene.Build(built));
        EngineHost.LoadScene(MenuSceneName);
    }

    /// <summary>
    /// Loads the level's scene with that level at once, as the menu's Play does at the end of its
    /// frame.
    /// </summary>
    public static void LoadLevel(GameLevel level)
    {
        GameController.gameLevelPrefab = level;
        EngineHost.LoadScene(level.loadSceneName);
    }
}
