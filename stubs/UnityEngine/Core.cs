// Stand-in for the Unity engine (not the project's code): Time, Input (set by the host), Screen,
// Application, PlayerPrefs (in memory), Debug and Gizmos, and the inspector attributes.
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;

namespace UnityEngine;

public static class Time
{
    internal static double s_time;
    static float s_timeScale = 1;
    public static float time => (float)s_time;
    public static float deltaTime { get; private set; }
    public static int frameCount { get; private set; }
    public static float timeScale { get => s_timeScale; set => s_timeScale = Math.Max(0, value); }

    internal static void Advance(float unscaledDelta)
    {
        frameCount++;
        deltaTime = unscaledDelta * s_timeScale;
        s_time += deltaTime;
    }
    internal static void Reset()
    {
        s_time = 0;
        s_timeScale = 1;
        deltaTime = 0;
        frameCount = 0;
    }
}

/// <summary>Mouse button 0 and its position, as set by the host with SetMouse.</summary>
public static class Input
{
    static bool s_held, s_frameHeld, s_down, s_up;
    static Vector3 s_position;
    public static Vector3 mousePosition => s_position;
    public static bool GetMouseButton(int button) => button == 0 && s_frameHeld;
    public static bool GetMouseButtonDown(int button) => button == 0 && s_down;
    public static bool GetMouseButtonUp(int button) => button == 0 && s_up;

    /// <summary>Host: the finger is (still) down or up at this screen position. Down and up are
    /// seen in the first frame after the change.</summary>
    public static void SetMouse(bool held, Vector3 position)
    {
        s_held = held;
        s_position = position;
    }
    internal static void BeginFrame()
    {
        s_down = s_held && !s_frameHeld;
        s_up = !s_held && s_frameHeld;
        s_frameHeld = s_held;
    }
    internal static void Reset()
    {
        s_held = s_frameHeld = s_down = s_up = false;
        s_position = Vector3.zero;
    }
}

public static class Screen
{
    public static int width { get; private set; } = 1920;
    public static int height { get; private set; } = 1080;
    public static void SetResolution(int w, int h, bool fullscreen)
    {
        width = w;
        height = h;
    }
}

public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

public static class Application
{
    public static bool isPlaying => true;
    /// <summary>Host or test: the reachability to report; null reads the machine's interfaces.</summary>
    public static NetworkReachability? reachabilityOverride;

    public static NetworkReachability internetReachability
    {
        get
        {
            if (reachabilityOverride.HasValue) return reachabilityOverride.Value;
            try
            {
                foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (ni.OperationalStatus == OperationalStatus.Up && ni.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                        return NetworkReachability.ReachableViaLocalAreaNetwork;
                }
            }
            catch (NetworkInformationException)
            {
            }
            return NetworkReachability.NotReachable;
        }
    }
}

/// <summary>Kept in memory for the life of the process.</summary>
public static class PlayerPrefs
{
    static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();
    public static int GetInt(string key, int defaultValue = 0) => s_values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
    public static void SetInt(string key, int value) { s_values[key] = value; }
    public static void DeleteAll() { s_values.Clear(); }
}

/// <summary>Log lines go to standard output, warnings and errors with a prefix.</summary>
public static class Debug
{
    static string Text(object message) => message == null ? "Null" : message.ToString();
    public static void Log(object message) => Console.Out.WriteLine(Text(message));
    public static void LogWarning(object message) => Console.Out.WriteLine("[warning] " + Text(message));
    public static void LogError(object message) => Console.Out.WriteLine("[error] " + Text(message));
    public static void LogException(Exception exception)
    {
        Console.Out.WriteLine("[exception] " + exception.GetType().Name + ": " + exception.Message);
        Console.Error.WriteLine(exception);
    }
    // Drawing is for the editor's scene view; nothing is drawn here.
    public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0) { }
}

/// <summary>Editor drawing; the engine never calls OnDrawGizmos here.</summary>
public static class Gizmos
{
    public static Color color { get; set; } = Color.white;
    public static void DrawLine(Vector3 from, Vector3 to) { }
}

[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
[AttributeUsage(AttributeTargets.Field)]
public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
