/*
 * Drives the main menu, the level selection and the ad and Android code through the GameTest base,
 * whose constructor resets the engine, seeds the random generator with 7 and loads MainMenu before
 * each test. Each test advances simulated time with Run, calls the same methods the menu buttons
 * call, and asserts on shown objects, texts, PlayerPrefs keys and the coin balance. A scene asked
 * for by LoadScene only takes effect when the engine runs a frame, so scene-changing calls are
 * followed by Run(0.02f) or Run(0.04f). Printed captures console output, which lets the ad and
 * Android assertions check the Java calls and ad messages that get logged.
 */
using System.Linq;
using TalroDor;
using TalroDor.VSRATE;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The main menu's character shop, the level selection, the ad dispatcher, the rate-us window and the Android bridge.</summary>
public class MenuTests : GameTest
{
    static inappurchase Shop { get { return inappurchase.ins; } }

    /// <summary>
    /// Gives the name of the main texture on the first material of the named body's
    /// SkinnedMeshRenderer, which the shop tests compare with outfit keys such as
    /// Character0Outfit1.
    /// </summary>
    static string Outfit(string body) { return Get<SkinnedMeshRenderer>(body).materials[0].mainTexture.name; }

    /// <summary>
    /// Outfit 0 of character 0 is owned from the start. Outfit 1 costs 500, shows BuyBtn in place
    /// of PlayBtn, and its texture appears only after half a second has run.
    /// </summary>
    [Fact]
    public void ShopShowsOwnedOutfitThenBuysALockedOneWithCoinsFromAVideo()
    {
        Run(0.02f);
        Assert.True(Shown("Character0") && Shown("PlayBtn"));
        Assert.Equal(1, PlayerPrefs.GetInt("Character0Outfit0"));
        Assert.Equal("Character0Outfit0", Outfit("Body0"));

        Shop.ChooseTexture(1);
        Assert.Equal("500", TextOf("PriceText"));
        Assert.True(Shown("BuyBtn"));
        Assert.False(Shown("PlayBtn"));
        Run(0.5f);
        Assert.Equal("Character0Outfit1", Outfit("Body0"));

        // With 0 coins, openbuyy does not buy and opens the watch-video panel instead.
        Shop.openbuyy();
        Assert.True(Shown("WatchVideoPnl"));
        Assert.Equal(0, Coins);
        // watchVideo(1) credits 1000 coins once a frame has run. The second openbuyy then spends
        // 500, leaving 500, and stores Character0Outfit1 as owned.
        Shop.watchVideo(1);
        Run(0.02f);
        Assert.Equal(1000, Coins);
        Assert.Equal("1000", TextOf("ScoreText"));
        Shop.openbuyy();
        Assert.Equal(500, Coins);
        Assert.Equal(1, PlayerPrefs.GetInt("Character0Outfit1"));
        Assert.True(Shown("PlayBtn"));

        // Character 2 costs 3000 and is not owned, yet after 0.6 s it replaces Character0 on
        // screen. Leaving for level selection saves PlayerNo 2 and setTexture 0.
        Shop.ChoosePlayer(2);
        Assert.Equal("3000", TextOf("PriceText"));
        Assert.True(Shown("BuyBtn"));
        Run(0.6f);
        Assert.True(Shown("Character2"));
        Assert.False(Shown("Character0"));
        Shop.GoToLevelSelection();
        Run(0.02f);
        Assert.Equal(2, PlayerPrefs.GetInt("PlayerNo"));
        Assert.Equal(0, PlayerPrefs.GetInt("setTexture"));
        Assert.Equal("LevelSelection", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// With Unlock set to 1, simply viewing character 1 stores Character1Outfit0 as owned and shows
    /// PlayBtn rather than BuyBtn.
    /// </summary>
    [Fact]
    public void GlobalUnlockGrantsTheViewedOutfit()
    {
        Run(0.02f);
        PlayerPrefs.SetInt("Unlock", 1);
        Shop.ChoosePlayer(1);
        Assert.Equal(1, PlayerPrefs.GetInt("Character1Outfit0"));
        Assert.True(Shown("PlayBtn"));
        Assert.False(Shown("BuyBtn"));
    }

    /// <summary>
    /// Each LoadRewarded followed by watchVideo(2) counts one ad toward free mode. After four ads,
    /// GoToFreeMode(true) shows a popup with the count 4 / 5, and the popup hides again within 4.1
    /// s.
    /// </summary>
    [Fact]
    public void FreeModeOpensFromFiveWatchedAds()
    {
        Run(0.02f);
        for (int i = 0; i < 4; i++)
        {
            AdsSequence.instance.LoadRewarded();
            Shop.watchVideo(2);
        }
        Shop.GoToFreeMode(true);
        Assert.True(Shown("PopUpMsg"));
        Assert.Equal("Watch 4 / 5 Ads to Unlock Free Mode.", TextOf("PopUpText"));
        Run(4.1f);
        Assert.False(Shown("PopUpMsg"));

        // The fifth ad lets GoToFreeMode enter the game with FreeMode saved as 1 and the quest
        // manager in free mode.
        AdsSequence.instance.LoadRewarded();
        Shop.watchVideo(2);
        Shop.GoToFreeMode(true);
        Run(0.04f);
        Assert.Equal(1, PlayerPrefs.GetInt("FreeMode"));
        Assert.True(Q.isFreeModeActive);

        // Back in the menu, a further ad and GoToFreeMode still reach free mode, which the
        // FreeModeHint object in the game scene shows.
        Scenes.Load("MainMenu");
        Run(0.02f);
        AdsSequence.instance.LoadRewarded();
        Shop.watchVideo(2);
        Shop.GoToFreeMode(true);
        Run(0.04f);
        Assert.True(Shown("FreeModeHint"));
    }

    /// <summary>
    /// Going home reloads MainMenu but keeps the same AdsSequence object, and only one object named
    /// AdsSequence is found. play passes through the Loading scene for one frame before Game, hence
    /// the two separate Run calls.
    /// </summary>
    [Fact]
    public void ShopPlayAndHomeLoadTheirScenes()
    {
        Run(0.02f);
        AdsSequence ads = AdsSequence.instance;
        Shop.GotoHome();
        Run(0.04f);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Same(ads, AdsSequence.instance);
        Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "AdsSequence");
        Shop.play();
        Run(0.02f);
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);
        Run(0.02f);
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// With no level picked, play starts quest 0, and NextQuest then stores 2 or 3 stars for level
    /// 1.
    /// </summary>
    [Fact]
    public void FirstPlayStartsLevelOneAndPickedAndCompletedLevelsAreRecorded()
    {
        Shop.play();
        Run(0.04f);
        Assert.Equal(0, Q.currentQuest);
        Q.NextQuest();
        Assert.InRange(PlayerPrefs.GetInt("Stars1"), 2, 3);

        // Level(4) saves CurrentLevel 4 and opens quest index 3, because quests count from 0 and
        // levels from 1. LevelCompleted(3, 4) then stores 3 under Stars4.
        Level(4);
        Assert.Equal(4, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.Equal(3, Q.currentQuest);
        LevelManger.ins.LevelCompleted(3, 4);
        Assert.Equal(3, PlayerPrefs.GetInt("Stars4"));
    }

    [Fact]
    public void OfflineDispatcherConfiguresSlotsFromSavedIdsAndRotatesInterstitials()
    {
        // This saved ID_5 string becomes the Unity Ads app id once the dispatcher starts in the
        // first frame.
        PlayerPrefs.SetString("ID_5", "unity-game");
        Run(0.02f);
        AdsSequence ads = AdsSequence.instance;
        Assert.Equal("unity-game", ads.AdIdList.UnityadsAppID);
        // Slot 3 is expected to try rewarded networks in the order Unity, Admob, Facebook, and
        // native ads in the order Facebook, Admob. Every slot holds four interstitial entries.
        Assert.Equal(new[] { MyRewardedVideoAdsMediation.Unity, MyRewardedVideoAdsMediation.Admob, MyRewardedVideoAdsMediation.Facebook }, ads.scenesArray[3].rewardedScene.RewardedVideoDetails);
        Assert.Equal(new[] { MyNativeAdsMediation.Facebook, MyNativeAdsMediation.Admob }, ads.scenesArray[3].nativeAdScene.NativeDetails);
        Assert.All(ads.scenesArray, s => Assert.Equal(4, s.interstialScene.interstitialAndVideoDetails.Length));

        // Slot 0 is configured with Unity, Admob and Nothing, and entry 2 is expected to read
        // Facebook. Four calls in a row show Unity, Admob, Facebook, then Unity again.
        ads.InspectorInterstitialAdsInit(new[] { "Unity", "Admob", "Nothing" }, 0);
        Assert.Equal(MyInterstitialAdsMediation.Facebook, ads.scenesArray[0].interstialScene.interstitialAndVideoDetails[2]);
        Assert.Contains("UnityInit shows", Printed(() => ads.ShowInterstitialAds(0)));
        Assert.Contains("AdmobInit shows", Printed(() => ads.ShowInterstitialAds(0)));
        Assert.Contains("FacebookInit shows", Printed(() => ads.ShowInterstitialAds(0)));
        Assert.Contains("UnityInit shows", Printed(() => ads.ShowInterstitialAds(0)));

        // With ten ids, id0 to id9, id2 is stored under ID_2 and id7 becomes the Facebook
        // interstitial id.
        ads.AdsIdsInit(Enumerable.Range(0, 10).Select(i => "id" + i).ToArray());
        Assert.Equal("id2", PlayerPrefs.GetString("ID_2"));
        Assert.Equal("id7", ads.AdIdList.FacebookInterstitialUnitId);
    }

    [Fact]
    public void InterstitialsWaitForAStartedNetwork()
    {
        // NoInternet is cleared before the first frame runs. With Applovin then StartApp in slot
        // 1, nothing is shown until AdsIdsInit runs, even when it is given ten null ids; after
        // that, Applovin shows.
        AdsSequence.instance.NoInternet = false;
        Run(0.02f);
        AdsSequence ads = AdsSequence.instance;
        ads.InspectorInterstitialAdsInit(new[] { "Applovin", "StartApp" }, 1);
        Assert.DoesNotContain("shows", Printed(() => ads.ShowInterstitialAds(1)));
        ads.AdsIdsInit(new string[10]);
        Assert.Contains("ApplovinInit shows", Printed(() => ads.ShowInterstitialAds(1)));
    }

    [Fact]
    public void RewardedAdsFallBackThroughTheSlotsNetworksAndReportCompletion()
    {
        Run(0.02f);
        AdsSequence ads = AdsSequence.instance;
        int completed = 0;
        System.Action count = () => completed++;
        AdsSequence.onRewardedVideoAdCompletedEvent += count;
        // Four rewarded requests on slot 3 fire the completion event three times. The console
        // shows the Unity attempt before the Admob rewarded one, and that before the Facebook
        // reward one.
        string shown = Printed(() => { for (int i = 0; i < 4; i++) ads.ShowRewardedAds(3); });
        // The event is static, so a handler left attached would keep counting in later tests.
        AdsSequence.onRewardedVideoAdCompletedEvent -= count;
        Assert.Equal(3, completed);
        Assert.True(shown.IndexOf("UnityInit") < shown.IndexOf("AdmobrewardedInit") && shown.IndexOf("AdmobrewardedInit") < shown.IndexOf("FacebookReward"));
        // Slot 3's availability follows the adAvailable flags: false after the four requests, true
        // once FbRewardLoaded is set, and true again after LoadRewarded sets the Unity and Admob
        // flags.
        Assert.False(ads.IsRewardedVideoAvailable(3));
        adAvailable.FbRewardLoaded = true;
        Assert.True(ads.IsRewardedVideoAvailable(3));
        // The flag is cleared so that the next check depends on LoadRewarded alone, and so that
        // later tests are not affected by this static flag.
        adAvailable.FbRewardLoaded = false;
        ads.LoadRewarded();
        Assert.True(adAvailable.UnityRewardLoaded && adAvailable.AdmobRewardLoaded && ads.IsRewardedVideoAvailable(3));
    }

    [Fact]
    public void RateUsWindowTogglesClosesAndOpensItsPages()
    {
        // A level has to be loaded for the rate-us buttons to exist. The toggle shows the panel
        // and changes its label, and CloseBtn hides the panel and restores the label.
        Level(1);
        ButtonShowRatingWindows toggle = Get<ButtonShowRatingWindows>("ShowRateBtn");
        toggle.OnClicked();
        Run(0.02f);
        Assert.True(Shown("RateUsPanel"));
        Assert.Equal("Hide Rating Windows", TextOf("ShowRateText"));
        Get<ButtonClose>("CloseBtn").OnClickedClose();
        Run(0.02f);
        Assert.False(Shown("RateUsPanel"));
        Assert.Equal("Show Rating Windows", TextOf("ShowRateText"));
        // The rate and email buttons open their pages through Application.OpenURL, which here only
        // logs the address, so Printed can capture it.
        Assert.Contains("OpenURL: https://play.example/", Printed(Get<ButtonRateUs>("RateBtn").OnClikedRateUs));
        Assert.Contains("OpenURL: mailto:support@game.example", Printed(Get<ButtonSendEmail>("EmailBtn").OnClikedSendEmail));
        // The rate window background reports the point (1, 1) as not valid for raycasts.
        Assert.False(Get<GraphicIgnoreRaycast>("RateBackground").IsRaycastLocationValid(new Vector2(1, 1), null));
    }

    [Fact]
    public void AndroidBridgeCallsJavaAndLogsEachTagOnce()
    {
        // AndroidModel reaches Java through AndroidJavaClass, whose calls are logged as
        // class.method(args), so the assertions match on that text.
        Assert.Contains("SDKAssist.showVideoAd()", Printed(AndroidModel.AdShowVideoAd));
        Assert.Contains("SDKAssist.showLog()", Printed(AndroidModel.AdShowFailed));
        Level(1);
        Assert.Contains("FullScreenCpActivity.showFull()", Printed(Get<OpenMoreGames>("MoreGamesBtn").OnClicked));
        Assert.False(AndroidModel.isRewardLoaded("video"));
        // The first AdInjectLog for a tag prints it, and a repeat of the same tag prints nothing.
        Assert.Contains("level_start", Printed(() => AndroidModel.AdInjectLog("level_start")));
        Assert.Equal("", Printed(() => AndroidModel.AdInjectLog("level_start")));

        // After InitAndroidCustomAPI and a scene load, an object named AndroidCustomAPI exists,
        // and its OnRewardCall logs the ad type it receives.
        AndroidModel.InitAndroidCustomAPI();
        Scenes.Load("MainMenu");
        AndroidCustomAPI api = GameObject.Find("AndroidCustomAPI").GetComponent<AndroidCustomAPI>();
        Assert.Contains("adtype is reward", Printed(() => api.OnRewardCall("reward")));
    }
}
