/// <summary>
/// One scene slot of AdsSequence: the networks tried, in order, for each kind of ad.
/// </summary>
[System.Serializable]
public class AdScene
{
    /// <summary>
    /// All three holders are created with the slot, so none starts null; the network arrays inside
    /// them are null until set.
    /// </summary>
    public InterstitialAdScene interstialScene = new InterstitialAdScene();
    public RewardedAdScene rewardedScene = new RewardedAdScene();
    public NativeAdScene nativeAdScene = new NativeAdScene();
}

[System.Serializable]
public class InterstitialAdScene
{
    public MyInterstitialAdsMediation[] interstitialAndVideoDetails;
}

[System.Serializable]
public class RewardedAdScene
{
    public MyRewardedVideoAdsMediation[] RewardedVideoDetails;
}

[System.Serializable]
public class NativeAdScene
{
    public MyNativeAdsMediation[] NativeDetails;
}

/// <summary>
/// One id string per network and ad kind; as a struct it is copied on assignment.
/// </summary>
[System.Serializable]
public struct AdNetworkIDs
{
    public string AdmobInterstitialAdUnitID;
    public string AdmobRewardedVideoAdUnitID;
    public string AdmobNativeAdUnitID;
    public string ApplovinID;
    public string UnityadsAppID;
    public string StartappApplicationId;
    public string FacebookInterstitialUnitId;
    public string FacebookRewardedUnitId;
    public string FacebookNativeId;
}

/// <summary>
/// The three enums list different networks in different orders, so a value of one does not map to
/// another; only interstitials have Other.
/// </summary>
public enum MyInterstitialAdsMediation { Facebook, Unity, Admob, Applovin, StartApp, Other }

public enum MyRewardedVideoAdsMediation { Unity, Admob, Facebook }

public enum MyNativeAdsMediation { Facebook, Admob }
