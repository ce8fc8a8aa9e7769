// Stand-in for the ad network SDKs that AdsSequence calls (Admob, Unity Ads, Applovin, Facebook, StartApp).
// Nothing is contacted: initialize records the id and readies the network, a show prints a line.
using UnityEngine;

public static class adAvailable
{
    public static bool UnityRewardLoaded;
    public static bool AdmobRewardLoaded;
    public static bool FbRewardLoaded;
}

/// <summary>An interstitial network: shows once initialized.</summary>
public class InterstitialNetwork
{
    public string id;
    protected bool ready;

    public void initialize(string id)
    {
        this.id = id;
        ready = true;
    }

    protected bool ShowInterstitialAd()
    {
        if (ready) print(GetType().Name + " shows an interstitial");
        return ready;
    }

    protected static void print(string message) { Debug.Log(message); }
}

public class AdmobInit : InterstitialNetwork
{
    public bool ShowAdmob() { return ShowInterstitialAd(); }
}

public class ApplovinInit : InterstitialNetwork
{
    public bool ShowInterstitial() { return ShowInterstitialAd(); }
}

public class FacebookInit : InterstitialNetwork
{
    public bool ShowInterstitial() { return ShowInterstitialAd(); }
}

public class UnityInit : InterstitialNetwork
{
    public bool Show() { return ShowInterstitialAd(); }

    public new void initialize(string id)
    {
        base.initialize(id);
        Loadreward();
    }

    public void Loadreward() { adAvailable.UnityRewardLoaded = true; }

    public bool ShowRewardedAd(string placement)
    {
        if (!adAvailable.UnityRewardLoaded) return false;
        adAvailable.UnityRewardLoaded = false;
        return RewardedNetwork.Complete("UnityInit");
    }
}

/// <summary>A rewarded network: loaded by initialize and Loadreward, a show uses the ad up and reports completion.</summary>
public class RewardedNetwork
{
    public string id;

    public static bool Complete(string network)
    {
        Debug.Log(network + " shows a rewarded video");
        AdsSequence.instance.onRewardedVideoAdCompleted();
        return true;
    }
}

public class AdmobrewardedInit : RewardedNetwork
{
    public void initialize(string id)
    {
        this.id = id;
        Loadreward();
    }

    public void Loadreward() { adAvailable.AdmobRewardLoaded = true; }

    public bool ShowAdmob()
    {
        if (!adAvailable.AdmobRewardLoaded) return false;
        adAvailable.AdmobRewardLoaded = false;
        return Complete("AdmobrewardedInit");
    }
}

public class FacebookReward : RewardedNetwork
{
    public void initialize(string id)
    {
        this.id = id;
        Loadreward();
    }

    public void Loadreward() { adAvailable.FbRewardLoaded = true; }

    public bool ShowReward()
    {
        if (!adAvailable.FbRewardLoaded) return false;
        adAvailable.FbRewardLoaded = false;
        return Complete("FacebookReward");
    }
}

public class StartAppint : InterstitialNetwork
{
    public void LoadInterstitial() { initialize(StartApp.AdSdkAndroid.ImplInstance.gameId); }
    public bool AddShowFullscreenButton() { return ShowInterstitialAd(); }
}

namespace StartApp
{
    public class AdSdkAndroid
    {
        public static AdSdkAndroid ImplInstance = new AdSdkAndroid();
        public string gameId;
    }

    public class InterstitialAds { }
}
