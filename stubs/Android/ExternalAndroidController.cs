// Stand-in for the Android SDK bridge, its ads and its billing (not the project's code). On a phone
// the bridge talks to the Java side; here it shows no ad and sells nothing, and says so in one line.
using System;

/// <summary>The bridge to the Android side: build flavour, daily bonus counters, ads and billing.</summary>
public class ExternalAndroidController
{
    static ExternalAndroidController s_inter;
    public static ExternalAndroidController Inter => s_inter ?? (s_inter = new ExternalAndroidController());

    /// <summary>The build flavour the Android side reports.</summary>
    public enum GameType { HEIBAO, SHENHEBAO }
    public GameType G_gameType;
    /// <summary>How many daily bonus windows were shown.</summary>
    public int HBCount;
    /// <summary>Whether the Android side allows the second bonus window.</summary>
    public bool ObOdds2;

    /// <summary>What Purchase answers; false (unpaid) unless a test sets it for its own call.</summary>
    public static bool paidForTest;

    /// <summary>Would show an interstitial or rewarded ad; none is shown here.</summary>
    public void ObAd()
    {
        Console.Out.WriteLine("[ad] ObAd: no ad shown (stand-in)");
    }

    /// <summary>Would start the store's payment flow for the product; answers paidForTest.</summary>
    public void Purchase(string productName, Action<bool> onResult)
    {
        Console.Out.WriteLine("[billing] Purchase " + productName + ": " + (paidForTest ? "paid" : "not paid") + " (stand-in)");
        onResult?.Invoke(paidForTest);
    }
}
