/*
 * Chooses, for each ad slot index, which network wrapper shows an interstitial, rewarded or native
 * ad, trying the slot's list in order until one wrapper reports success. The slot lists come from
 * network names passed to the Inspector*Init methods or, when NoInternet is set, from built-in
 * defaults filled in Start. Network IDs come from AdsIdsInit, which also saves them to PlayerPrefs
 * so that AdsIdsInit_withoutNet can reload them offline. The static instance field keeps one
 * object alive across scenes, and rewarded-ad completion is broadcast through a static event that
 * shop screens subscribe to.
 */
using StartApp;
using UnityEngine;
using UnityEngine.Advertisements;




public class AdsSequence : MonoBehaviour
{

    /// <summary>
    /// Awake replaces this with five fresh AdScene entries, so valid slot indexes are 0 to 4 and
    /// any values set in the Inspector are discarded.
    /// </summary>
    public AdScene[] scenesArray;
    InterstitialAds Intads;

    public AdNetworkIDs AdIdList;

    public bool NoInternet = false;

    /// <summary>
    /// Hold the boolean result of the most recent show attempt for interstitial and rewarded ads.
    /// </summary>
    bool run, runRewarded;
    public static event System.Action onRewardedVideoAdCompletedEvent;

    /// <summary>
    /// Rotation memory for ShowInterstitialAds. sceneNumb[s] equal to s marks that slot s has been
    /// shown before, and Sub_scene[s] is the list index last tried. Both have ten entries, although
    /// scenesArray has five.
    /// </summary>
    int[] sceneNumb;
    int[] Sub_scene;

    int Adnumb;

    AdmobInit admob;
    AdmobrewardedInit admobrewarded;
    UnityInit unity;
    ApplovinInit applovin;
    FacebookInit fb;
    FacebookReward fbRewarded;
    StartAppint startapp;
    public static AdsSequence instance;

    static bool initialize = false;



    /// <summary>
    /// Keeps the first instance alive across scene loads; any later copy destroys its own
    /// GameObject.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

        scenesArray = new AdScene[5];

        for (int i = 0; i < scenesArray.Length; i++)
        {
            scenesArray[i] = new AdScene();
        }
        sceneNumb = new int[10];
        Sub_scene = new int[10];
    }

    /// <summary>
    /// The wrappers are created here, so AdsIdsInit must not run before Start or it will call into
    /// null wrappers. On the NoInternet path, the slot lists are filled before the saved IDs
    /// initialise the networks.
    /// </summary>
    private void Start()
    {

        admob = new AdmobInit();
        unity = new UnityInit();
        applovin = new ApplovinInit();
        fb = new FacebookInit();
        fbRewarded = new FacebookReward();
        startapp = new StartAppint();
        admobrewarded = new AdmobrewardedInit();

        if (NoInternet)
        {
            InspectorInterstitialAdsInit_Withoutnet();
            InspectorRewardAdsInit_Withoutnet();
            InspectorNativeAdsInit_Withoutnet();
            AdsIdsInit_withoutNet();
        }

        // Setting both arrays to -1 makes the first ShowInterstitialAds call for each slot start
        // at list index 0 instead of rotating.
        for (int i = 0; i < sceneNumb.Length; i++)
        {
            sceneNumb[i] = -1;
            Sub_scene[i] = -1;
        }
        print("Start");
    }

    /// <summary>
    /// Converts names to enum values by comparing each name with ToString of enum values 0 to 5. A
    /// name that matches none leaves its element at the default value 0, which ShowInterstitialAds
    /// treats as case 0. Duplicate names produce duplicate entries.
    /// </summary>
    public void InspectorInterstitialAdsInit(string[] adsName ,int index)
    {
        scenesArray[index].interstialScene.interstitialAndVideoDetails = new MyInterstitialAdsMediation[adsName.Length];

        for (int i = 0; i < adsName.Length; i++)
        {
            for (int j = 0; j < 6; j++)
            {
                if (adsName[i] == ((MyInterstitialAdsMediation)j).ToString())
                {
                    scenesArray[index].interstialScene.interstitialAndVideoDetails[i] = (MyInterstitialAdsMediation)j;
                }
            }

        }
    }

    /// <summary>
    /// Same name matching as the interstitial version, checked against rewarded enum values 0 to 2.
    /// </summary>
    public void InspectorRewardAdsInit(string[] adsName,int index)
    {
        scenesArray[index].rewardedScene.RewardedVideoDetails = new MyRewardedVideoAdsMediation[adsName.Length];

        for (int i = 0; i < adsName.Length; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                if (adsName[i] == ((MyRewardedVideoAdsMediation)j).ToString())
                {
                    scenesArray[index].rewardedScene.RewardedVideoDetails[i] = (MyRewardedVideoAdsMediation)j;
                }
            }

        }
    }

    /// <summary>
    /// Same name matching, checked against native enum values 0 and 1.
    /// </summary>
    public void InspectorNativeAdsInit(string[] adsName,int index)
    {
        scenesArray[index].nativeAdScene.NativeDetails = new MyNativeAdsMediation[adsName.Length];

        for (int i = 0; i < adsName.Length; i++)
        {
            for (int j = 0; j < 2; j++)
            {
                if (adsName[i] == ((MyNativeAdsMediation)j).ToString())
                {
                    scenesArray[index].nativeAdScene.NativeDetails[i] = (MyNativeAdsMediation)j;
                }
            }

        }
    }

    /// <summary>
    /// Reads indexes up to 9, so the array needs at least ten entries. Index 2 is not copied into a
    /// field, but it is still saved as ID_2 along with every other entry.
    /// </summary>
    public void AdsIdsInit(string[] id)
    {

        AdIdList.AdmobInterstitialAdUnitID = id[0];
        AdIdList.AdmobRewardedVideoAdUnitID = id[1];
        AdIdList.AdmobNativeAdUnitID = id[3];
        AdIdList.ApplovinID = id[4];
        AdIdList.UnityadsAppID = id[5];
        AdIdList.StartappApplicationId = id[6];
        AdIdList.FacebookInterstitialUnitId = id[7];
        AdIdList.FacebookRewardedUnitId = id[8];
        AdIdList.FacebookNativeId = id[9];

        // Saves every entry under ID_i so that AdsIdsInit_withoutNet can restore the same IDs when
        // there is no connection.
        for (int i = 0; i < id.Length; i++)
        {
            PlayerPrefs.SetString("ID_" + i, id[i]);
        }


		print(admob);
        admob.initialize(AdIdList.AdmobInterstitialAdUnitID);
        admobrewarded.initialize(AdIdList.AdmobRewardedVideoAdUnitID);
        
        unity.initialize(AdIdList.UnityadsAppID);
        // Applovin
        applovin.initialize(AdIdList.ApplovinID);
        // fb
        fb.initialize(AdIdList.FacebookInterstitialUnitId);
        fbRewarded.initialize(AdIdList.FacebookRewardedUnitId);

        // startapp
        StartApp.AdSdkAndroid.ImplInstance.gameId = AdIdList.StartappApplicationId;
        // The StartApp game ID is assigned before the first interstitial load is requested.
        startapp.LoadInterstitial();

    }

    /// <summary>
    /// Fills only slot 3, in enum order 0, 1, 2, which ShowRewardedAds maps to Unity, AdMob and
    /// Facebook. Other slots keep whatever their AdScene holds.
    /// </summary>
    public void InspectorRewardAdsInit_Withoutnet()
    {
        scenesArray[3].rewardedScene.RewardedVideoDetails = new MyRewardedVideoAdsMediation[3];

        for (int i = 0; i < 3; i++)
        {
            scenesArray[3].rewardedScene.RewardedVideoDetails[i] = (MyRewardedVideoAdsMediation)i;
        }
    }

    public void InspectorNativeAdsInit_Withoutnet()
    {
        scenesArray[3].nativeAdScene.NativeDetails = new MyNativeAdsMediation[2];

        for (int i = 0; i < 2; i++)
        {
            scenesArray[3].nativeAdScene.NativeDetails[i] = (MyNativeAdsMediation)i;
        }
    }

    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so each of the four picks per slot
    /// is 0 to 4. Repeats are possible, so a slot can list the same network twice.
    /// </summary>
    public void InspectorInterstitialAdsInit_Withoutnet()
    {

        for (int i = 0; i < scenesArray.Length; i++)
        {
            scenesArray[i].interstialScene.interstitialAndVideoDetails = new MyInterstitialAdsMediation[4];

            for (int j = 0; j < 4; j++)
            {
                int r = Random.Range(0, 5);
                scenesArray[i].interstialScene.interstitialAndVideoDetails[j] = (MyInterstitialAdsMediation)r;
                Debug.Log(scenesArray[i].interstialScene.interstitialAndVideoDetails[j]);
            }
        }

    }

    /// <summary>
    /// Reads back the keys written by AdsIdsInit; ID_2 is not read.
    /// </summary>
    public void AdsIdsInit_withoutNet()
    {
        AdIdList.AdmobInterstitialAdUnitID = PlayerPrefs.GetString("ID_0");
        AdIdList.AdmobRewardedVideoAdUnitID = PlayerPrefs.GetString("ID_1");
        AdIdList.AdmobNativeAdUnitID = PlayerPrefs.GetString("ID_3");
        AdIdList.ApplovinID = PlayerPrefs.GetString("ID_4");
        AdIdList.UnityadsAppID = PlayerPrefs.GetString("ID_5");
        AdIdList.StartappApplicationId = PlayerPrefs.GetString("ID_6");
        AdIdList.FacebookInterstitialUnitId = PlayerPrefs.GetString("ID_7");
        AdIdList.FacebookRewardedUnitId = PlayerPrefs.GetString("ID_8");
        AdIdList.FacebookNativeId = PlayerPrefs.GetString("ID_9");

        print(admob);
        admob.initialize(PlayerPrefs.GetString("ID_0"));
        admobrewarded.initialize(AdIdList.AdmobRewardedVideoAdUnitID);

        unity.initialize(AdIdList.UnityadsAppID);
        // Applovin
        applovin.initialize(AdIdList.ApplovinID);
        // fb
        fb.initialize(AdIdList.FacebookInterstitialUnitId);
        fbRewarded.initialize(AdIdList.FacebookRewardedUnitId);

        // startapp
        StartApp.AdSdkAndroid.ImplInstance.gameId = AdIdList.StartappApplicationId;
        startapp.LoadInterstitial();

    }

    void Update()
    {
    }


    bool firstPass;

    int k;
    /// <summary>
    /// Tries networks for slot S_no and returns at the first wrapper that reports a successful
    /// show. On a repeat call, it first advances one past the index last tried, then falls back
    /// forward from there. Example with four entries where index 1 was last tried: it starts at 2,
    /// falls back to 3, and stops without wrapping.
    /// </summary>
    public void ShowInterstitialAds(int S_no)
    {
        firstPass = true;
        for (int i = 0; i < scenesArray[S_no].interstialScene.interstitialAndVideoDetails.Length; i++)
        {
            run = false;
            // firstPass makes the rotation jump happen only once, so fallback continues forward
            // from there.
            if (sceneNumb[S_no] == S_no && firstPass == true)
            {


                // Advances the stored index, wrapping past the end; if the last index tried was 3
                // of 4, it restarts at 0 and can then try 1 to 3.
                Sub_scene[S_no]++;
                if (Sub_scene[S_no] >= scenesArray[S_no].interstialScene.interstitialAndVideoDetails.Length)
                    Sub_scene[S_no] = 0;

                // Moving the loop counter here means the for loop continues from the rotated
                // position.
                i = Sub_scene[S_no];



                k = (int)scenesArray[S_no].interstialScene.interstitialAndVideoDetails[i];
                firstPass = false;
                print(firstPass);
            }
            else
            {
                // Without rotation, the loop walks the list from its current index.
                k = (int)scenesArray[S_no].interstialScene.interstitialAndVideoDetails[i];
                Adnumb = 0;

            }


            // Records the slot and index now being tried, so the next call rotates from this point
            // even if every attempt fails.
            sceneNumb[S_no] = S_no;
            Sub_scene[S_no] = i;



            // Values 0 to 4 select a wrapper; any other value falls back to the Facebook
            // interstitial, as value 0 does.
            switch (k)
            {
                case 0:
                    {
                        run = fb.ShowInterstitial();
                        if (run == true)
                            return;

                    }
                    break;
                case 1:
                    {
                        run = unity.Show();
                        if (run == true)
                            return;
                    }
                    break;
                case 2:
                    {

                        run = admob.ShowAdmob();
                        if (run == true)
                            return;
                    }
                    break;
                case 3:
                    {
                        run = applovin.ShowInterstitial();
                        if (run == true)
                            return;
                    }
                    break;
                case 4:
                    {
                        run = startapp.AddShowFullscreenButton();
                        if (run == true)
                            return;
                    }
                    break;
                default:
                    {
                        run = fb.ShowInterstitial();
                        if (run == true)
                            return;
                    }
                    break;
            }


        }

    }


    /// <summary>
    /// Walks slot i's rewarded list in order and stops at the first wrapper whose show call returns
    /// true. If none does, the method just returns.
    /// </summary>
    public void ShowRewardedAds(int i)
    {


        for (int j = 0; j < scenesArray[i].rewardedScene.RewardedVideoDetails.Length; j++)
        {

            runRewarded = false;
            switch ((int)scenesArray[i].rewardedScene.RewardedVideoDetails[j])
            {
                case 0:
                    {
                        runRewarded = unity.ShowRewardedAd("rewardedVideo");
                        if (runRewarded == true)
                            return;

                    }
                    break;
                case 1:
                    {
                        runRewarded = admobrewarded.ShowAdmob();
                        if (runRewarded == true)
                            return;
                    }
                    break;
                case 2:
                    {

                        runRewarded = fbRewarded.ShowReward();
                        if (runRewarded == true)
                            return;
                    }
                    break;
            }
        }

    }

    public void ShowNativeAds(int i)
    {
        for (int j = 0; j < scenesArray[i].nativeAdScene.NativeDetails.Length; j++)
        {

            runRewarded = false;
            switch ((int)scenesArray[i].nativeAdScene.NativeDetails[j])
            {
                case 0:
                    {
                    }
                    break;
                case 1:
                    {
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Raises the static completion event; the null check skips raising it when nothing is
    /// subscribed.
    /// </summary>
    public void onRewardedVideoAdCompleted()
    {
        if (onRewardedVideoAdCompletedEvent != null)
        {
            onRewardedVideoAdCompletedEvent();
        }
    }

    /// <summary>
    /// Returns true only if a network listed for this slot also has its loaded flag set; a loaded
    /// network missing from the slot's list does not count.
    /// </summary>
    public bool IsRewardedVideoAvailable(int index)
    {
        foreach (MyRewardedVideoAdsMediation network in scenesArray[index].rewardedScene.RewardedVideoDetails)
        {
            if ((network == MyRewardedVideoAdsMediation.Unity && adAvailable.UnityRewardLoaded) || (network == MyRewardedVideoAdsMediation.Admob && adAvailable.AdmobRewardLoaded) || (network == MyRewardedVideoAdsMediation.Facebook && adAvailable.FbRewardLoaded))
                return true;
        }
        return false;
    }


    /// <summary>
    /// Requests a load only from networks whose loaded flag is false, whatever the slot lists
    /// contain.
    /// </summary>
    public void LoadRewarded()
    {
        if (adAvailable.UnityRewardLoaded == false)
            unity.Loadreward();

        if (adAvailable.AdmobRewardLoaded == false)
            admobrewarded.Loadreward();

        if (adAvailable.FbRewardLoaded == false)
            fbRewarded.Loadreward();
    }

    public void NativeDestroy()
    {
    }
}
