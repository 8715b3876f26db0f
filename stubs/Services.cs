// Stand-ins for the ad and analytics services (interstitial ads, the ads handler, screen
// analytics) and for the vehicle controller's settings, none of which are rebuilt here. Each
// service call writes one line saying what was asked and does nothing else: no ad is shown, no
// purchase is made, nothing is sent.
using System;

public class AdmobAd
{
    static readonly AdmobAd instance = new AdmobAd();

    public static AdmobAd Instance()
    {
        return instance;
    }

    public void LoadInterstitialAd(bool value)
    {
        Console.WriteLine("AdmobAd: load interstitial (" + value + ")");
    }

    public void ShowInterstitialAd()
    {
        Console.WriteLine("AdmobAd: show interstitial");
    }
}

public class AdsHandler
{
    public static readonly AdsHandler Instance = new AdsHandler();

    public void LoadAd()
    {
        Console.WriteLine("AdsHandler: load ad");
    }
}

public class GoogleAnalytics
{
    public static readonly GoogleAnalytics instance = new GoogleAnalytics();

    public void LogScreen(string title)
    {
        Console.WriteLine("GoogleAnalytics: screen " + title);
    }
}

// The vehicle controller's settings: only the steering flag that the level switches.
public class RCC_Settings
{
    public static readonly RCC_Settings instance = new RCC_Settings();
    public bool useSteeringWheelForSteering;
}
