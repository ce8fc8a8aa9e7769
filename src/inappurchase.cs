/*
 * Coin balances are read from the SIS database under "coins" and refreshed every frame. Outfit
 * ownership is a PlayerPrefs int keyed by the outfit texture's name, where 1 means owned.
 * Selection buttons start a delayed coroutine that swaps the model, while the buy/play buttons
 * switch at once. Rewarded ads run through AdsSequence slot 3, and their result comes back later
 * through the static completion event, with adNo selecting what to grant. The chosen playerNo and
 * textureNo are saved to PlayerPrefs for the scenes loaded afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using SIS;

/// <summary>
/// Character shop screen: shows one character (playerNo) in one outfit (textureNo), sells locked
/// outfits for "coins" and grants coins or free-mode progress through rewarded ads.
/// </summary>
public class inappurchase : MonoBehaviour
{
    /// <summary>
    /// Set in Start, so it refers to the shop that started most recently.
    /// </summary>
    public static inappurchase ins = null;
    public GameObject buyy;

    public GameObject BuyPnl;

    public GameObject ChooseGamePnl;


    public playerSetting[] playerData = new playerSetting[3];
    public GameObject popUpMsg;
    public GameObject playbtn;
    public GameObject InAppCamera;

    public Animator PlatefomAnimator;

    public Text scoretxt;

    public Text Playerprice;
    public Text nameInInApp;
    public int textureNo;
    public GameObject watchVideoPanel;

    string setTexture;

    gameStartPoint start;
    int playerNo;
    /// <summary>
    /// Cached coin count; Update overwrites it from the database every frame, so local changes only
    /// matter until the next frame.
    /// </summary>
    int scorecount;

    public Transform[] camPos;
    bool temp = false;


    public static int set = 0;

    /// <summary>
    /// True from watchVideo until a completion event reaches ifVideoWatched.
    /// </summary>
    public bool ad = false;

    /// <summary>
    /// Chooses the reward in ifVideoWatched: 1 grants 1000 coins, 2 counts toward free mode, and
    /// any other value grants nothing.
    /// </summary>
    int adNo;

    /// <summary>
    /// The subscription is paired with OnDisable, so an inactive shop is not called by the static
    /// event.
    /// </summary>
    void OnEnable()
    {
        AdsSequence.onRewardedVideoAdCompletedEvent += ifVideoWatched;

    }

    void OnDisable()
    {
        AdsSequence.onRewardedVideoAdCompletedEvent -= ifVideoWatched;

    }

    void Start()
    {
        ins = this;
        temp = false;
        playbtn.SetActive(true);
        textureNo = 0;
        start = FindObjectOfType(typeof(gameStartPoint)) as gameStartPoint;

        nameInInApp.text = PlayerPrefs.GetString("PlayerName");

        buyy.SetActive(false);

        playerNo = 0;


        scorecount = SIS.DBManager.GetFunds("coins");
        scoretxt.text = scorecount.ToString();

        textureNo = 0;

        // Shows character 0 in outfit 0 on entry, to match playerNo and textureNo as reset above.
        playerData[playerNo].Player.SetActive(true);
        playerData[playerNo].PlayerBody.materials[0].mainTexture = playerData[playerNo].playerTexture[textureNo];
        playerData[playerNo].PlayerBody.materials[1].mainTexture = playerData[playerNo].HairTextures[textureNo];
        playerData[playerNo].Bikini.material.mainTexture = playerData[playerNo].BikiniTextures[textureNo];


        // Marks character 0's first outfit as owned on every entry, so the default look can always
        // be played.
        PlayerPrefs.SetInt(playerData[playerNo].playerTexture[textureNo].name, 1);

    }

    void Update()
    {
        scorecount = SIS.DBManager.GetFunds("coins");
        scoretxt.text = scorecount.ToString();
    }

    /// <summary>
    /// Does not check the balance itself; openbuyy does. Example: with 1500 coins and a price of
    /// 1000, the funds drop to 500. The selection is also saved for the next scene.
    /// </summary>
    public void buy()
    {

        playbtn.SetActive(true);
        buyy.SetActive(false);

        BuyPnl.SetActive(false);

        PlayerPrefs.SetInt(playerData[playerNo].playerTexture[textureNo].name, 1);

        scorecount = scorecount - playerData[playerNo].prices[textureNo];

        SIS.DBManager.IncreaseFunds("coins", (-playerData[playerNo].prices[textureNo]));

        PlayerPrefs.SetInt("setTexture", textureNo);
        PlayerPrefs.SetInt("PlayerNo", playerNo);

        
    }

    public void play()
    {
        SceneManager.LoadScene("Loading");
    }

    public void openbuyy()
    {
        // If the cached balance is too low, the rewarded-video offer opens instead of the
        // purchase.
        if (scorecount >= playerData[playerNo].prices[textureNo])
        {
            buy();
        }

        else
        {
            watchVideoPanel.SetActive(true);
            BuyPnl.SetActive(false);

        }
    }

    public void close()
    {

        buyy.SetActive(true);
        playbtn.SetActive(false);
    }

    public void getCoins()
    {
        watchVideoPanel.SetActive(true);
    }

    public void ifVideoNotWatched()
    {

        buyy.SetActive(true);
        playbtn.SetActive(false);
    }

    /// <summary>
    /// Stores x before showing the ad, because completion arrives later through the event rather
    /// than as a return value.
    /// </summary>
    public void watchVideo(int x)
    {
        adNo = x;
        watchVideoPanel.SetActive(false);
        AdsSequence.instance.ShowRewardedAds(3);
        ad = true;
    }

    /// <summary>
    /// Runs on every completion event while the shop is enabled.
    /// </summary>
    public void ifVideoWatched()
    {
        switch (adNo)
        {
            case 1:
                {

                   
                    buyy.SetActive(true);
                    playbtn.SetActive(false);
                    watchVideoPanel.SetActive(false);

                    scorecount = scorecount + 1000;
                    SIS.DBManager.IncreaseFunds("coins", 1000);


                }
                break;
            case 2:
                {
                    // Stops msgController so its four-second timer cannot hide the message later.
                    // It also stops any character or outfit swap still in progress.
                    StopAllCoroutines();
                    // Counts ads toward free mode; GoToFreeMode opens it from 5 on.
                    PlayerPrefs.SetInt("Ads", PlayerPrefs.GetInt("Ads") + 1);
                    popUpMsg.GetComponentInChildren<Text>().text = "Watch " + PlayerPrefs.GetInt("Ads") + " / 5 Ads to Unlock Free Mode.";
                    popUpMsg.SetActive(false);



                }
                break;
        }
        
        ad = false;
    }

    public void NowatchVideo()
    {
        watchVideoPanel.SetActive(false);

        buyy.SetActive(true);
        playbtn.SetActive(false);
    }

    public void GotoHome()
    {

        SceneManager.LoadScene("MainMenu");


	}

    public void openBuyPnl()
    {
        BuyPnl.SetActive(true);

    }

    public void BuyLater()
    {

        BuyPnl.SetActive(false);
        buyy.SetActive(true);
    }

    /// <summary>
    /// The price and buy/play state update at once, but the texture switches 0.4 s later. Ownership
    /// is checked against the current playerNo. A saved "Unlock" value of 1 marks any chosen outfit
    /// as owned.
    /// </summary>
    public void ChooseTexture(int x)
    {

        PlatefomAnimator.Play("Move");
        StartCoroutine(change(true,x));

        Playerprice.text = playerData[playerNo].prices[x].ToString();

        int unLock = PlayerPrefs.GetInt("Unlock");
        print(unLock);

        if (unLock == 1 && PlayerPrefs.GetInt(playerData[playerNo].playerTexture[x].name) ==  0)
        {
            PlayerPrefs.SetInt(playerData[playerNo].playerTexture[x].name, 1);
        }

        if (PlayerPrefs.GetInt(playerData[playerNo].playerTexture[x].name) ==  0)
        {
            buyy.SetActive(true);
            playbtn.SetActive(false);
        }

        else  if (PlayerPrefs.GetInt(playerData[playerNo].playerTexture[x].name) ==  1)
        {
            buyy.SetActive(false);
            
            playbtn.SetActive(true);
        }
    }


public void ChoosePlayer(int x)
    {

        PlatefomAnimator.Play("Move");
        // playerNo changes only after 0.3 s, so code reading it inside that gap still sees the
        // previous character.
        StartCoroutine(change(false,x));

        // Uses x directly for the price and ownership check, because playerNo has not changed yet.
        Playerprice.text = playerData[x].prices[0].ToString();
        int unLock = PlayerPrefs.GetInt("Unlock");

        if (unLock == 1 && PlayerPrefs.GetInt(playerData[x].playerTexture[0].name) ==  0)
        {
            PlayerPrefs.SetInt(playerData[x].playerTexture[0].name, 1);
        }

        if (PlayerPrefs.GetInt(playerData[x].playerTexture[0].name) ==  0)
        {
            buyy.SetActive(true);
            playbtn.SetActive(false);
        }

        else  if (PlayerPrefs.GetInt(playerData[x].playerTexture[0].name) ==  1)
        {
            buyy.SetActive(false);
            
            playbtn.SetActive(true);
        }
    }

    public void ChooseGame()
    {
        ChooseGamePnl.SetActive(true);
    }

    /// <summary>
    /// Saves the FreeMode flag for the scenes loaded next; choosing non-free mode saves 0 before
    /// going to level selection.
    /// </summary>
    public void GoToFreeMode(bool FreeMode)
    {
        if (FreeMode)
        {
            // Free mode needs 5 counted ads; below that it only shows the progress message.
            if (PlayerPrefs.GetInt("Ads") < 5)
            {
                StartCoroutine(msgController());
            }
            else
            {
                
                PlayerPrefs.SetInt("FreeMode", 1);
                SceneManager.LoadScene("Loading");
            }
        }
        else
        {
            
            PlayerPrefs.SetInt("FreeMode", 0);
            GoToLevelSelection();
        }
    }

    /// <summary>
    /// Saves the current selection under the same keys buy uses, whether or not it was bought.
    /// </summary>
    public void GoToLevelSelection()
    {
        PlayerPrefs.SetInt("setTexture", textureNo);
        PlayerPrefs.SetInt("PlayerNo", playerNo);

        SceneManager.LoadScene("LevelSelection");
    }

    /// <summary>
    /// With tex true, the current character's three textures switch to outfit x after 0.4 s.
    /// Otherwise, the old character hides after 0.3 s, the outfit resets to 0, and the new
    /// character appears 0.2 s later, 0.5 s in total. Index x must be valid for every texture
    /// array.
    /// </summary>
    IEnumerator change(bool tex, int x)
    {
        
        if (tex)
        {
            yield return new WaitForSeconds(0.4f);
            textureNo = x;
            playerData[playerNo].PlayerBody.materials[0].mainTexture = playerData[playerNo].playerTexture[textureNo];
            playerData[playerNo].PlayerBody.materials[1].mainTexture = playerData[playerNo].HairTextures[textureNo];
            playerData[playerNo].Bikini.material.mainTexture = playerData[playerNo].BikiniTextures[textureNo];
        }
        else
        {
            yield return new WaitForSeconds(0.3f);
            playerData[playerNo].Player.gameObject.SetActive(false);
            textureNo = 0;
            playerNo = x;
            yield return new WaitForSeconds(0.2f);
            playerData[playerNo].Player.gameObject.SetActive(true);
            playerData[playerNo].PlayerBody.materials[0].mainTexture = playerData[playerNo].playerTexture[textureNo];
            playerData[playerNo].PlayerBody.materials[1].mainTexture = playerData[playerNo].HairTextures[textureNo];
            playerData[playerNo].Bikini.material.mainTexture = playerData[playerNo].BikiniTextures[textureNo];
        }




        yield return new WaitForSeconds(0.1f);


    }

    /// <summary>
    /// If the message is already visible it does nothing, so repeated taps do not start overlapping
    /// hide timers.
    /// </summary>
    IEnumerator msgController()
    {
        if (!popUpMsg.activeSelf)
        {
            popUpMsg.gameObject.SetActive(true);
            popUpMsg.GetComponentInChildren<Text>().text = "Watch " + PlayerPrefs.GetInt("Ads") + " / 5 Ads to Unlock Free Mode.";
            yield return new WaitForSeconds(4);
            popUpMsg.gameObject.SetActive(false);
        }
        else
            yield return new WaitForSeconds(0.1f);


    }

}

/// <summary>
/// playerTexture, HairTextures, BikiniTextures and prices are parallel arrays indexed by outfit
/// number and need equal lengths. playerTexture names double as PlayerPrefs ownership keys, so two
/// outfits with the same texture name share ownership.
/// </summary>
[System.Serializable]
public class playerSetting
{

    public GameObject Player;
    public SkinnedMeshRenderer PlayerBody;
    public SkinnedMeshRenderer Bikini;
    public Texture[] playerTexture;
    public Texture[] HairTextures;

    public Texture[] BikiniTextures;
    public int[] prices;

}
