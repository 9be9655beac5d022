using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Status = ShootingPlayerController.PlayerGamingStatus;

// The tests share static state (PlayerPrefs, singletons, Time, the engine): one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The base of every test: a new player (PlayerPrefs cleared, the machine's network, unpaid
/// billing) starting the game as example/ does, Console.Out captured, and at the end no
/// "[exception]" line, which the engine stand-in prints for an exception thrown inside a lifecycle
/// method. The helpers play as a player does, through the host's Commands.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();
    readonly Commands commands;

    protected GameTest()
    {
        Console.SetOut(output);
        commands = new Commands(output);
        PlayerPrefs.DeleteAll();
        Application.reachabilityOverride = null;
        ExternalAndroidController.paidForTest = false;
        GameSetup.Start();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Application.reachabilityOverride = null;
        ExternalAndroidController.paidForTest = false;
        Assert.DoesNotContain("[exception]", output.ToString());
    }

    /// <summary>
    /// Everything printed so far: commands, Debug.Log, "[audio]", "[ad]", "[billing]" lines.
    /// </summary>
    protected string log => output.ToString();

    protected static GameAssets assets => GameSetup.assets;
    protected static GameController game => GameController.instance;
    protected static ShootingPlayerController player => ShootingPlayerController.instance;

    /// <summary>
    /// Runs the command lines; each must find what it acts on.
    /// </summary>
    protected void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            Assert.Equal("", commands.Run(line));
        }
    }

    /// <summary>
    /// The game started again by the same player: PlayerPrefs kept, first frame run.
    /// </summary>
    protected static void Restart()
    {
        GameSetup.Start();
        EngineHost.Step();
    }

    /// <summary>
    /// The level's scene loaded as the menu's Play does, and its first frame run.
    /// </summary>
    protected static void Play(GameLevel level)
    {
        GameSetup.LoadLevel(level);
        EngineHost.Step();
    }

    /// <summary>
    /// The component on the active object of that name ("NAME#2" the second).
    /// </summary>
    protected static T Find<T>(string name) where T : Component
    {
        GameObject found = Commands.Find(name);
        Assert.True(found != null, "no active " + name);
        return found.GetComponent<T>();
    }

    /// <summary>
    /// The text shown by the active Text of that name.
    /// </summary>
    protected static string Text(string name)
    {
        return Find<Text>(name).text;
    }

    /// <summary>
    /// True when an object of that name is active in the hierarchy.
    /// </summary>
    protected static bool Active(string name)
    {
        return Commands.Find(name) != null;
    }

    /// <summary>
    /// True when GUI_Materials grayed the graphic.
    /// </summary>
    protected static bool IsGray(Graphic graphic)
    {
        return graphic.material.name == "GUI_Gray";
    }

    /// <summary>
    /// Which of the battle lobby's three stars are gray.
    /// </summary>
    protected static bool[] GrayStars()
    {
        Transform stars = UI_BattleUI.instance.starRoot;
        return Enumerable.Range(0, 3).Select(i => IsGray(stars.GetChild(i).GetComponent<Image>())).ToArray();
    }

    /// <summary>
    /// Runs frames until the condition holds (at most that many seconds) and returns the lowest
    /// time scale seen meanwhile.
    /// </summary>
    protected static float RunUntil(Func<bool> done, float seconds = 20)
    {
        float lowest = Time.timeScale;
        for (int i = 0; i < seconds * 30 && !done(); i++)
        {
            EngineHost.Step();
            lowest = Math.Min(lowest, Time.timeScale);
        }
        Assert.True(done(), "still waiting after " + seconds + " s");
        return lowest;
    }

    /// <summary>
    /// The count saved for the booster of that type, as a new game loads it.
    /// </summary>
    protected static int BoosterCount(int type)
    {
        assets.boosters[type].Load();
        return assets.boosters[type].count;
    }

    /// <summary>
    /// A finger held on the screen's centre until the scope is up.
    /// </summary>
    protected void Aim()
    {
        Do("press 960 540");
        RunUntil(() => player.gamingStatus == Status.Aim);
        EngineHost.Run(0.2f);
    }

    /// <summary>
    /// Lifts the finger and waits for the shot to be over; returns the lowest time scale seen.
    /// </summary>
    protected float Release()
    {
        Do("release");
        return RunUntil(() => player.gamingStatus == Status.Wait || !player.enabled);
    }

    /// <summary>
    /// Aims at the screen's centre and fires; returns the lowest time scale seen.
    /// </summary>
    protected float Shoot()
    {
        Aim();
        return Release();
    }

    /// <summary>
    /// A quick drag that turns the view: 750 pixels a degree, right and up positive.
    /// </summary>
    protected void Look(float right, float up)
    {
        Do("press 960 540", FormattableString.Invariant($"move {960 + right * 750} {540 + up * 750}"), "release");
    }

    /// <summary>
    /// An angle of 0..360 as -180..180.
    /// </summary>
    protected static float Signed(float angle)
    {
        return angle > 180 ? angle - 360 : angle;
    }

    /// <summary>
    /// Drags the view back onto the crosshair's start (recoil lifts it after each shot).
    /// </summary>
    protected void Recenter()
    {
        Look(-Signed(player.transform.localEulerAngles.y), Signed(player.transform.Find("CameraView").localEulerAngles.x));
    }
}
