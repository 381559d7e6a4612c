// Stand-in for the game's ad networks: each call says which ad would show; nothing is shown or paid.
using System;

public static class ShowAds
{
    public static void ShowHeyzapp()
    {
        Console.WriteLine("ad: Heyzapp");
    }

    public static void ShowInterstitial()
    {
        Console.WriteLine("ad: Interstitial");
    }

    public static void ShowUnityadd()
    {
        Console.WriteLine("ad: Unityadd");
    }

    public static void ShowStartApp()
    {
        Console.WriteLine("ad: StartApp");
    }
}
