// Stand-in for the ad network SDKs that AdsSequence calls (Admob, Unity Ads, Applovin, Facebook, StartApp).
// Nothing is contacted: initialize records the id and readies the network, a show prints a line.
using UnityEngine;

public static class adAvailable
{
    public static bool UnityRewardLoaded;
    public static bool AdmobRewardLoaded;
    public static bool FbRewardLoaded;
}

/// <summary>
/// One network: an interstitial shows once it is initialized; a rewarded video is loaded by
/// initialize and Loadreward, and a show uses it up and reports completion.
/// </summary>
public class AdNetwork
{
    public string id;
    bool ready;

    public void initialize(string id)
    {
        this.id = id;
        ready = true;
        Loadreward();
    }

    public void Loadreward() { RewardLoaded = true; }

    protected virtual bool RewardLoaded { get { return false; } set { } }

    protected bool ShowInterstitialAd()
    {
        if (ready) Debug.Log(GetType().Name + " shows an interstitial");
        return ready;
    }

    protected bool ShowRewardedVideo()
    {
        if (!RewardLoaded) return false;
        RewardLoaded = false;
        Debug.Log(GetType().Name + " shows a rewarded video");
        AdsSequence.instance.onRewardedVideoAdCompleted();
        return true;
    }
}

public class AdmobInit : AdNetwork
{
    public bool ShowAdmob() { return ShowInterstitialAd(); }
}

public class ApplovinInit : AdNetwork
{
    public bool ShowInterstitial() { return ShowInterstitialAd(); }
}

public class FacebookInit : AdNetwork
{
    public bool ShowInterstitial() { return ShowInterstitialAd(); }
}

public class UnityInit : AdNetwork
{
    protected override bool RewardLoaded { get { return adAvailable.UnityRewardLoaded; } set { adAvailable.UnityRewardLoaded = value; } }
    public bool Show() { return ShowInterstitialAd(); }
    public bool ShowRewardedAd(string placement) { return ShowRewardedVideo(); }
}

public class AdmobrewardedInit : AdNetwork
{
    protected override bool RewardLoaded { get { return adAvailable.AdmobRewardLoaded; } set { adAvailable.AdmobRewardLoaded = value; } }
    public bool ShowAdmob() { return ShowRewardedVideo(); }
}

public class FacebookReward : AdNetwork
{
    protected override bool RewardLoaded { get { return adAvailable.FbRewardLoaded; } set { adAvailable.FbRewardLoaded = value; } }
    public bool ShowReward() { return ShowRewardedVideo(); }
}

public class StartAppint : AdNetwork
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
