// Stand-in for the Android side's bonus window manager (not the project's code): it only keeps
// which window the game asked for; no window is shown.

/// <summary>The Android side's bonus window manager: which window to show next.</summary>
public class HbUiManager
{
    static HbUiManager s_inter;
    public static HbUiManager Inter => s_inter ?? (s_inter = new HbUiManager());

    public enum HbUiType { DAYOFGOLD }
    public HbUiType HBUiType;
}
