// Stand-in for HeyZap's ads: there is no ad network here, so an interstitial only says it was shown.
using System;

public static class HZInterstitialAd
{
    public static void show(string tag)
    {
        Console.WriteLine("Ad: interstitial shown (" + tag + ")");
    }
}
