/*
 * Runs a mission-based game scene. Quests entries describe each level's objective, time limit and
 * counter targets. QuestManager, reached through the static ins, loads the chosen quest or free
 * mode from PlayerPrefs in Awake, drives the countdown and UI panels, and decides success or
 * failure. Other scripts raise counters such as checkPoints and call CheckQuestProgress
 * (CollideAndKill does this). Once every target is met, that call starts the wait coroutine, which
 * ends in QuestCompleted. Failure goes through QuestFail's revive and extra-time panels, and a
 * finished rewarded video comes back through videoWatched, which picks the reward from the stored
 * ad code.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using TeamUtility.IO;
using UnityEngine.UI;

/// <summary>
/// Holds one level's setup. Level is the object shown when the quest starts, and its transform is
/// the player's spawn point. Each InLevel count is a target that CheckQuestProgress requires the
/// matching counter to reach, so zero means no requirement. A TimeToComplete of zero or less turns
/// off the countdown.
/// </summary>
[System.Serializable]
public class Quests
{
    public float TimeToComplete;
    [TextArea(2, 5)]
    public string Objective;
    public GameObject Level;
    public int KillsInLevel;
    public int ObjectsDestroyInLevel;
    public int EatsInLevel;
    public int CheckPointsInLevel;
}

public class QuestManager : MonoBehaviour
{
    public GameObject[] Player;
    public Quests[] Quest;
    public GameObject[] Fishes;
    public GameObject[] Friends;
    public SkinnedMeshRenderer PlayerSkin;
    public SkinnedMeshRenderer BikiniSkin;
    public Texture[] PlayerTextures;
    public Texture[] HairTextures;
    public Texture[] BikiniTextures;
    public GameObject mapPnl;
    public GameObject FreeMode;
    public GameObject InstructionPanel;
    public GameObject QuestPanel;
    public GameObject SuccessPanel;
    public GameObject AdmobNativepnl;
    public GameObject nativePnl;
    public GameObject QuestEndPanel;
    public GameObject MainCanvas;
    public GameObject PopUpCanvas;
    public GameObject IAPCanvas;
    public GameObject pausePanel;
    public GameObject RevivePanel;
    public GameObject RateUsPanel;
    public GameObject FailurePanel;
    public GameObject MainCam;
    public GameObject GameBtns;
    public GameObject EatsPnl;
    public GameObject TargetPnl;
    public GameObject killsPnl;
    public GameObject TimePnl;
    public GameObject ResetTimePnl;
    public GameObject TutorialPnl;

    StatusC status;
    public Text QuestDiscription;
    public Text InstructionalDiscription;
    public Text C_Kills;
    public Text C_Eats;
    public Text C_Target;
    public Text C_Time;
    public Text scoreOnSuccess;
    public Text scoreOnFail;
    public Text CurrentScore;
    public Button pauseBtn;
    public Button resumeBtn;
    public Button nextLevelBtn;
    public Button EnergyBallAttackBtn;
    public Button DblRwrd;

    /// <summary>
    /// Seconds remaining. StartGame replaces it only for timed quests, so untimed quests and free
    /// mode keep 30, which keeps CheckQuestProgress's timeLeft &gt; 0 test true.
    /// </summary>
    float timeLeft = 30.0f;
    /// <summary>
    /// Blocks the countdown in Update. StartGame and ResetTime clear it, and it is set again when
    /// time runs out.
    /// </summary>
    bool pauseTime = true;
    public int currentQuest;
    public int enemyDead;
    public int checkPoints;
    public int objectDestroyed;
    public int eatCount;
    /// <summary>
    /// Latch that stops CheckQuestProgress from starting the completion coroutine twice. loadQuest
    /// and NextQuest clear it.
    /// </summary>
    public bool temp = false;
    /// <summary>
    /// Guard inside wait, so the completion sequence runs only once per quest.
    /// </summary>
    public bool isCompleted = false;
    public bool Failed = false;
    public bool isFreeModeActive = false;
    bool skybox = true;
    public int currentScore;
    public int currentPlayer;
    /// <summary>
    /// Set by StartGame; the countdown in Update only runs after it is true.
    /// </summary>
    public bool OkPressed = false;
    int i = 0;
    int sky = 0;
    public int textureValue = 0;
    int TotalScore;

    /// <summary>
    /// Set in Awake. Other scripts reach the manager through it, and a second instance in the scene
    /// would overwrite it.
    /// </summary>
    public static QuestManager ins;

    public MapCanvasController MapScript;
    /// <summary>
    /// Selects the reward that the next finished rewarded video grants: 1 revive, 2 double coins, 3
    /// extra time.
    /// </summary>
    int ad;
    public bool reward;

    /// <summary>
    /// Pairing the subscribe here with the unsubscribe in OnDisable stops a disabled or destroyed
    /// manager from still receiving the static ad event.
    /// </summary>
    void OnEnable()
    {
        AdsSequence.onRewardedVideoAdCompletedEvent += videoWatched;
    }
    void OnDisable()
    {
        AdsSequence.onRewardedVideoAdCompletedEvent -= videoWatched;
    }

    void Awake()
    {
        ins = this;
        // Hides the player's own camera until a load routine turns it back on.
        Player[currentPlayer].GetComponentInChildren<GamePlay>().OtherCam.SetActive(false);

        if (!MainCam)
        {
            MainCam = GameObject.FindGameObjectWithTag("MainCamera");
        }
        if (!MapScript)
        {
            MapScript = FindObjectOfType(typeof(MapCanvasController)) as MapCanvasController;
        }
        QuestEndPanel.SetActive(false);
        // The decrement turns the saved level number into a Quest index, so a saved 1 selects
        // Quest[0].
        currentQuest = PlayerPrefs.GetInt("CurrentLevel");
        currentQuest--;
        enemyDead = 0;
        objectDestroyed = 0;
        currentScore = 0;
        pauseBtn.interactable = false;

        textureValue = PlayerPrefs.GetInt("setTexture");
        EatsPnl.SetActive(false);
        killsPnl.SetActive(false);
        TargetPnl.SetActive(false);
        TimePnl.SetActive(false);
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        // Chooses the entry path: free mode if the FreeMode pref is 1, the tutorial panel if
        // Tutorial is not 1, otherwise the saved quest.
        if (PlayerPrefs.GetInt("FreeMode") == 1)
        {
            loadFreeMode();
        }
        else if (PlayerPrefs.GetInt("Tutorial") != 1)
        {
            TutorialPnl.SetActive(true);
        }
        else
        {
            StartCoroutine(loadQuest(currentQuest));
        }
    }

    void Start()
    {
        mapPnl.SetActive(false);
        nativePnl.SetActive(false);
        AdmobNativepnl.SetActive(false);

    }

    void Update()
    {

        // Counts down only for timed quests outside free mode, after StartGame and while not
        // paused.
        if (!isFreeModeActive && TimePnl.activeSelf)
        {
            if (Quest[currentQuest].TimeToComplete > 0 && timeLeft > 0 && !pauseTime && OkPressed)
            {
                timeLeft -= Time.deltaTime;
                // Example: timeLeft 75.4 gives 1 minute and 15 seconds, shown as "01:15"; 65.2
                // gives 5 seconds, padded to "01:05".
                int minutes = Mathf.FloorToInt(timeLeft / 60);
                int seconds = Mathf.FloorToInt(timeLeft % 60);
                if (seconds < 10)
                {
                    C_Time.text = "0" + minutes.ToString() + ":0" + seconds.ToString();
                }
                else
                {
                    C_Time.text = "0" + minutes.ToString() + ":" + seconds.ToString();
                }
                // FloorToInt makes the timeout fire once less than a whole second remains, for
                // example at 0.9. timeLeft is zeroed first, so QuestFail's timeLeft < 1 test picks
                // the extra-time panel.
                if (Mathf.FloorToInt(timeLeft) <= 0)
                {
                    timeLeft = 0;
                    pauseTime = true;
                    C_Time.text = "00 : 00";
                    QuestFail();
                }
            }

        }

    }

    /// <summary>
    /// Awards coins and shows the result. The last quest adds a flat 1000 and shows the end panel.
    /// Any other quest adds a random 100 to 299 (Range's upper bound is exclusive) and shows either
    /// the rate-us panel or the success panel. The whole currentScore is credited, not only the
    /// bonus.
    /// </summary>
    public void QuestCompleted()
    {

        if (currentQuest >= Quest.Length - 1)
        {
            QuestEndPanel.SetActive(true);
            currentScore += 1000;
            SIS.DBManager.IncreaseFunds("coins", currentScore);
            scoreOnSuccess.text = currentScore.ToString();
            Screen.lockCursor = false;
        }
        else
        {
            pauseBtn.interactable = false;
            // The rate-us panel shows on every third index after 0 (3, 6, 9…), and the success
            // panel shows otherwise.
            if (currentQuest % 3 == 0 && currentQuest != 0)
            {
                RateUsPanel.SetActive(true);
            }
            else
            {
                SuccessPanel.SetActive(true);
                nativePnl.SetActive(true);
                StartCoroutine(waitForAnimation(0.5f));
            }
            currentScore += UnityEngine.Random.Range(100, 300);
            Screen.lockCursor = false;
            SIS.DBManager.IncreaseFunds("coins", currentScore);
            scoreOnSuccess.text = currentScore.ToString();
        }
    }

    /// <summary>
    /// Moves to the next index and reports completion to LevelManger with a random 2 or 3 before
    /// returning to level selection.
    /// </summary>
    public void NextQuest()
    {
        currentQuest++;
        OkPressed = false;
        SuccessPanel.SetActive(false);
        temp = false;
        Time.timeScale = 1;
        LevelManger.ins.LevelCompleted(UnityEngine.Random.Range(2, 4), currentQuest);
        SceneManager.LoadScene("LevelSelection");
        // LoadScene finishes at the end of the frame, so these calls still act on the current
        // scene's objects.
        NativeDestroy();
        AndroidModel.AdShowVideoAd();
    }

    public void RetryQuest()
    {

        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        NativeDestroy();
    }

    /// <summary>
    /// Places the player at the quest's Level transform, applies the saved skin index and scales
    /// stats by the quest index. It then types the objective into the instruction panel.
    /// </summary>
    IEnumerator loadQuest(int i)
    {

        QuestPanel.SetActive(false);
        currentScore = 0;
        Time.timeScale = 1;
        // Hides the previous quest's level if one is set.
        if (currentQuest > 0 && Quest[currentQuest - 1].Level)
        {
            Quest[currentQuest - 1].Level.SetActive(false);
        }
        currentPlayer = 0;
        // One index picks the body, hair and bikini textures, so each of the three arrays needs
        // more than textureValue entries.
        textureValue = PlayerPrefs.GetInt("setTexture");
        Player[currentPlayer].SetActive(true);

        // Set PlayerSkin
        PlayerSkin.materials[0].mainTexture = PlayerTextures[textureValue];

        //Set PlayerHair Texture
        PlayerSkin.materials[1].mainTexture = HairTextures[textureValue];

        //Set Bikini Texture
        BikiniSkin.material.mainTexture = BikiniTextures[textureValue];

        Player[currentPlayer].transform.position = Quest[currentQuest].Level.transform.position;
        Player[currentPlayer].transform.rotation = Quest[currentQuest].Level.transform.rotation;
        if (MapScript)
        {
            MapScript.playerTransform = Player[currentPlayer].transform;
        }
        MainCam.SetActive(false);
        Player[currentPlayer].GetComponentInChildren<GamePlay>().OtherCam.SetActive(true);
        GameBtns.SetActive(false);

        status = Player[currentPlayer].GetComponent<StatusC>();

        // These add to the component's current values. Example: quest index 4 adds 7 to addAtk and
        // 20 to maxHealth, and health is then filled to the new maximum.
        status.addAtk += currentQuest + 3;
        status.mana = status.maxMana;
        status.maxHealth += currentQuest * 5;
        status.health = status.maxHealth;

        InstructionPanel.SetActive(true);
        if (InstructionPanel.activeSelf)
        {
            InstructionalDiscription.text = string.Empty;
            // One character per 0.01 s of scaled time, each with a sound, so a 200-character
            // objective takes at least 2 s.
            foreach (char item in Quest[currentQuest].Objective.ToCharArray())
            {
                InstructionalDiscription.text += item;
                InstructionalDiscription.gameObject.GetComponent<AudioSource>().Play();
                yield return new WaitForSeconds(0.01f);
            }
        }
        // The completion flags are cleared only after the typing finishes.
        isCompleted = false;
        temp = false;
    }

    /// <summary>
    /// Does the same setup as loadQuest, but spawns at FreeMode, uses Player[0], and scales mana
    /// and attack by the texture index.
    /// </summary>
    void loadFreeMode()
    {
        isFreeModeActive = true;
        QuestPanel.SetActive(false);
        currentScore = 0;
        Time.timeScale = 1;

        Player[0].SetActive(true);

        // Set PlayerSkin

        PlayerSkin.materials[0].mainTexture = PlayerTextures[textureValue];

        //Set PlayerHair Texture
        PlayerSkin.materials[1].mainTexture = HairTextures[textureValue];

        //Set Bikini Texture
        BikiniSkin.material.mainTexture = BikiniTextures[textureValue];

        Player[0].transform.position = FreeMode.transform.position;
        Player[0].transform.rotation = FreeMode.transform.rotation;
        if (MapScript)
        {
            MapScript.playerTransform = Player[currentPlayer].transform;
        }
        MainCam.SetActive(false);
        Player[0].GetComponentInChildren<GamePlay>().OtherCam.SetActive(true);
        GameBtns.SetActive(false);

        status = Player[0].GetComponent<StatusC>();

        // Both lines add to maxMana, so each texture step adds 45 mana: index 2 gives +90 mana and
        // +10 attack.
        status.maxMana += textureValue * 25;
        status.maxMana += textureValue * 20;
        status.addAtk += textureValue * 5;
        status.mana = status.maxMana;
        status.health = status.maxHealth;

        InstructionPanel.SetActive(true);
        if (InstructionPanel.activeSelf)
        {
            InstructionalDiscription.text = "Hunt, Eat & Kill & Increase your Level..";
            // GetComponentInChildren<Transform> returns the panel's own transform, so this turns
            // on the panel's first child.
            InstructionPanel.GetComponentInChildren<Transform>().GetChild(0).gameObject.SetActive(true);
        }
        isCompleted = false;
        temp = false;
    }

    /// <summary>
    /// Writes the StatusC loaded by a load routine to PlayerPrefs. QuestFail calls it when free
    /// mode fails.
    /// </summary>
    public void saveData()
    {
        PlayerPrefs.SetInt("Level", status.level);
        PlayerPrefs.SetInt("HP", status.maxHealth);
        PlayerPrefs.SetInt("MP", status.maxMana);
        PlayerPrefs.SetInt("Exp", status.exp);
        PlayerPrefs.SetInt("MaxExp", status.maxExp);
    }

    public void GotoHome()
    {
        Time.timeScale = 1;
        FailurePanel.SetActive(false);
        SuccessPanel.SetActive(false);
        SceneManager.LoadScene("MainMenu");
        NativeDestroy();
        AndroidModel.AdShowVideoAd();
    }



    /// <summary>
    /// Time is not stopped here. waitForAnimation sets timeScale to 0 after 0.5 s, and
    /// TagPlayer(false) makes enemies drop the player.
    /// </summary>
    public void Pause()
    {
        pausePanel.SetActive(true);
        pauseBtn.interactable = false;
        mapPnl.SetActive(false);
        GameBtns.SetActive(false);
        TagPlayer(false);
        AdmobNativepnl.SetActive(true);
        AndroidModel.AdShowVideoAd();
        StartCoroutine(waitForAnimation(0.5f));
    }

    public void Resume()
    {
        // Restores the timeScale that waitForAnimation set to 0.
        Time.timeScale = 1;
        mapPnl.SetActive(true);
        GameBtns.SetActive(true);
        TagPlayer(true);
        pauseBtn.interactable = true;
        pausePanel.SetActive(false);
        NativeDestroy();
    }


    /// <summary>
    /// Once the opening panel has shown, its buttons become interactable; the pause panel also
    /// stops time.
    /// </summary>
    IEnumerator waitForAnimation(float x)
    {
        yield return new WaitForSeconds(x);
        if (pausePanel.activeSelf)
        {
            resumeBtn.interactable = true;
            Time.timeScale = 0;
        }
        if (SuccessPanel.activeSelf)
        {
            nextLevelBtn.interactable = true;
        }
    }

    /// <summary>
    /// Completion sequence: it hides the controls, switches to the player's camera after x seconds,
    /// and 1.5 s later hides the level and calls QuestCompleted. WaitForSeconds counts scaled time,
    /// so this only moves on while timeScale is above zero.
    /// </summary>
    IEnumerator wait(float x)
    {

        GameBtns.SetActive(false);
        mapPnl.SetActive(false);
        TagPlayer(false);
        if (!isCompleted)
        {
            isCompleted = true;
            TagPlayer(false);
            yield return new WaitForSeconds(x);
            MainCam.SetActive(false);
            killsPnl.SetActive(false); EatsPnl.SetActive(false); TargetPnl.SetActive(false);
            Player[currentPlayer].GetComponentInChildren<GamePlay>().OtherCam.SetActive(true);

            yield return new WaitForSeconds(1.5f);
            Quest[currentQuest].Level.SetActive(false);
            QuestCompleted();
        }

    }
    /// <summary>
    /// Waits one second of scaled time before restoring the buttons. Unlike Resume, it leaves
    /// timeScale and the map panel as they are.
    /// </summary>
    IEnumerator pauseToResume()
    {
        yield return new WaitForSeconds(1.0f);
        GameBtns.SetActive(true);
        pauseBtn.interactable = true;
        pausePanel.SetActive(false);
        NativeDestroy();
    }


    /// <summary>
    /// With neither offer panel open, it offers extra time after a timeout or a revive otherwise,
    /// and freezes the player. A call while one of those panels is open becomes a final failure:
    /// the current score is credited as coins and an ad panel is shown.
    /// </summary>
    public void QuestFail()
    {
        if (RevivePanel.activeSelf)
        {
            RevivePanel.SetActive(false);
            ResetTimePnl.SetActive(false);
            FailurePanel.SetActive(true);
            scoreOnFail.text = currentScore.ToString();
            scoreOnSuccess.text = currentScore.ToString();
            Failed = true;
            SIS.DBManager.IncreaseFunds("coins", currentScore);
            nativePnl.SetActive(true);
        }
        else if (ResetTimePnl.activeSelf)
        {
            ResetTimePnl.SetActive(false);
            FailurePanel.SetActive(true);
            scoreOnFail.text = currentScore.ToString();
            Failed = true;
            SIS.DBManager.IncreaseFunds("coins", currentScore);
            AdmobNativepnl.SetActive(true);
        }
        else
        {
            // timeLeft < 1 tells a timeout apart from a death, because Update zeroes it on expiry.
            // Untimed quests keep 30 and go to revive.
            if (!isFreeModeActive && Quest[currentQuest].TimeToComplete > 0 && timeLeft < 1f)
            {
                ResetTimePnl.SetActive(true);
            }
            else
            {
                RevivePanel.SetActive(true);
            }
            FailurePanel.SetActive(false);
            TagPlayer(false);
            mapPnl.SetActive(false);
            GameBtns.SetActive(false);
            QuestPanel.SetActive(false);
            if (isFreeModeActive)
            {
                saveData();
            }
        }

    }
    public void StartGame()
    {
        InstructionPanel.SetActive(false);
        QuestPanel.SetActive(true);
        if (isFreeModeActive)
        {
            FreeMode.SetActive(true);
            QuestDiscription.text = "Hunt, Eat & Kill & Increase your Level.";
            Friends[0].SetActive(true);
            Friends[0].transform.position = Friends[0].GetComponent<FollowPlayer>().master.position;


        }
        else
        {
            Quest[currentQuest].Level.SetActive(true);
            QuestDiscription.text = Quest[currentQuest].Objective;
            // Only the first matching panel shows, in the order kills, eats, target. A quest with
            // both kills and eats shows only the kills counter, while CheckQuestProgress still
            // requires both.
            if (Quest[currentQuest].KillsInLevel > 0)
                killsPnl.SetActive(true);
            else if (Quest[currentQuest].EatsInLevel > 0)
                EatsPnl.SetActive(true);
            else if (Quest[currentQuest].ObjectsDestroyInLevel > 0 || Quest[currentQuest].CheckPointsInLevel > 0)
                TargetPnl.SetActive(true);

            if (Quest[currentQuest].TimeToComplete > 0)
            {

                // Example: a limit of 90 shows "01:30" before the first Update tick.
                timeLeft = Quest[currentQuest].TimeToComplete;

                int minutes = Mathf.FloorToInt(timeLeft / 60);
                int seconds = Mathf.FloorToInt(timeLeft % 60);
                if (seconds < 10)
                {
                    C_Time.text = "0" + minutes.ToString() + ":0" + seconds.ToString();
                }
                else
                {
                    C_Time.text = "0" + minutes.ToString() + ":" + seconds.ToString();
                }
                TimePnl.SetActive(true);
                pauseTime = false;
            }
            else
            {
                TimePnl.SetActive(false);
            }
            // Quest indices 9, 10, 12 and 22 bring every friend to its FollowPlayer master; index
            // 5 brings only Friends[1].
            if (currentQuest == 9 || currentQuest == 10 || currentQuest == 12 || currentQuest == 22)
            {
                for (int i = 0; i < Friends.Length; i++)
                {
                    Friends[i].SetActive(true);
                    Friends[i].transform.position = Friends[i].GetComponent<FollowPlayer>().master.position;
                }
            }

            if (currentQuest == 5)
            {
                Friends[1].SetActive(true);
                Friends[1].transform.position = Friends[1].GetComponent<FollowPlayer>().master.position;
            }


        }
        Player[currentPlayer].GetComponentInChildren<GamePlay>().OtherCam.SetActive(false);
        mapPnl.SetActive(true);
        TagPlayer(true);
        MainCam.SetActive(true);
        GameBtns.SetActive(true);
        OkPressed = true;
        pauseBtn.interactable = true;
        // Calling this at once fills the counter labels. A quest whose targets are all zero
        // completes straight away, because 0 >= 0 and timeLeft > 0.
        CheckQuestProgress();
    }

    public void QuestPnlController()
    {
        if (QuestPanel)
        {
            // Flips the Animator's "Open" bool to toggle the panel.
            bool check = QuestPanel.GetComponent<Animator>().GetBool("Open");
            QuestPanel.GetComponent<Animator>().SetBool("Open", !check);
        }
    }
    /// <summary>
    /// Destroys only the ads whose panel is active, so a second call does nothing.
    /// </summary>
    public void NativeDestroy()
    {
        if (nativePnl.activeSelf)
        {
            nativePnl.SetActive(false);
            FbNativeAd.ins.OnDestroy();
        }
        if (AdmobNativepnl.activeSelf)
        {
            AdmobNativepnl.SetActive(false);
            AdmobNativeAd.Instance.destroy();
        }

    }
    public void ResetTime()
    {
        // After a timeout timeLeft is 0, so it becomes 60. The label briefly reads, for example,
        // "60 : 90" until Update rewrites it as minutes and seconds.
        timeLeft += 60;
        C_Time.text = timeLeft.ToString() + " : " + Quest[currentQuest].TimeToComplete.ToString();
        pauseBtn.interactable = true;
        pauseTime = false;
        ResetTimePnl.SetActive(false);
        GameBtns.SetActive(true);
        mapPnl.SetActive(true);
    }

    public void GoToShop()
    {
        MainCanvas.SetActive(false);
        PopUpCanvas.SetActive(false);
        IAPCanvas.SetActive(true);
        mapPnl.SetActive(false);
        if (Player[currentPlayer].gameObject.activeSelf)
        {
            TagPlayer(false);
        }
    }

    public void CloseShop()
    {
        MainCanvas.SetActive(true);
        PopUpCanvas.SetActive(true);
        IAPCanvas.SetActive(false);
        // While a result or revive panel is open, the map stays hidden and the player stays
        // untagged.
        if (FailurePanel.activeSelf || SuccessPanel.activeSelf || RevivePanel.activeSelf)
        {
            return;
        }
        mapPnl.SetActive(true);
        if (Player[currentPlayer].gameObject.activeSelf)
        {
            TagPlayer(true);
        }
    }

    /// <summary>
    /// Untagging the player and clearing every AIsetC's followTarget makes enemies drop the chase.
    /// Retagging only restores the tag.
    /// </summary>
    public void TagPlayer(bool val)
    {
        if (!val)
        {
            Player[currentPlayer].gameObject.tag = "Untagged";
            GameObject[] en = GameObject.FindGameObjectsWithTag("Enemy");
            if (en.Length > 0)
            {
                for (int i = 0; i < en.Length; i++)
                {
                    if (en[i].GetComponent<AIsetC>())
                    {
                        en[i].GetComponent<AIsetC>().followTarget = null;
                    }
                }
            }
        }
        else
        {
            Player[currentPlayer].gameObject.tag = "Player";
        }
    }

    public void WatchVideoForReviveAndReward(int val)
    {
        reward = true;
        ad = val;
        // Always requests rewarded ad 3. videoWatched later picks the reward from ad.
        AdsSequence.instance.ShowRewardedAds(3);
    }

    public void videoWatched()
    {
        if (ad == 1)
        {
            RevivePlayer(false);
        }
        else if (ad == 2)
        {
            DoubleReward();
        }
        else if (ad == 3)
        {
            ResetTime();
        }
        reward = false;
    }

    public void DoubleReward()
    {

        // Credits currentScore again after QuestCompleted has already credited it, then doubles
        // the shown value: a score of 250 adds 250 more coins and shows 500.
        SIS.DBManager.IncreaseFunds("coins", currentScore);
        currentScore += currentScore;
        scoreOnSuccess.text = currentScore.ToString();
        DblRwrd.gameObject.SetActive(false);
    }

    /// <summary>
    /// A paid revive costs 1000 coins and restores 70% of max health and mana; the ad revive
    /// restores 40%. Example: maxHealth 150 gives 105 paid or 60 free. With fewer than 1000 coins
    /// the paid path returns with no change.
    /// </summary>
    public void RevivePlayer(bool useCash)
    {
        int hp = 0;
        int mp = 0;
        TotalScore = SIS.DBManager.GetFunds("coins");
        if (useCash)
        {
            if (TotalScore >= 1000)
            {
                SIS.DBManager.IncreaseFunds("coins", -1000);

                TotalScore = SIS.DBManager.GetFunds("coins");
                hp = Mathf.FloorToInt(0.7f * status.maxHealth);
                mp = Mathf.FloorToInt(0.7f * status.maxMana);
            }
            else
            {
                return;
            }
        }
        else
        {
            hp = Mathf.FloorToInt(0.4f * status.maxHealth);
            mp = Mathf.FloorToInt(0.4f * status.maxMana);
        }
        // On quest indices 15 and 23 the player is also moved back to the level start.
        if (currentQuest == 15 || currentQuest == 23)
        {
            Player[currentPlayer].transform.position = Quest[currentQuest].Level.transform.position;
            Player[currentPlayer].transform.rotation = Quest[currentQuest].Level.transform.rotation;
        }
        status.Heal(hp, mp);
        status.dead = false;
        Player[currentPlayer].gameObject.tag = "Player";
        // Refills and re-enables the energy ball button if it was still charging.
        if (EnergyBallAttackBtn.image.fillAmount < 1)
        {
            EnergyBallAttackBtn.image.fillAmount = 1;
            EnergyBallAttackBtn.interactable = true;
        }
        pauseBtn.interactable = true;
        RevivePanel.SetActive(false);
        Player[currentPlayer].GetComponent<Animator>().SetTrigger("Revive");
        GameBtns.SetActive(true);
        mapPnl.SetActive(true);
    }

    public void CheckQuestProgress()
    {
        CurrentScore.text = currentScore.ToString();
        // Free mode and the tutorial only refresh the score.
        if (isFreeModeActive || TutorialPnl.activeSelf)
        {
            return;
        }
        if (EatsPnl.activeSelf)
        {
            C_Eats.text = eatCount + " - " + Quest[currentQuest].EatsInLevel.ToString();
        }
        if (TargetPnl.activeSelf)
        {
            if (Quest[currentQuest].ObjectsDestroyInLevel > 0)
            {
                C_Target.text = objectDestroyed + " - " + Quest[currentQuest].ObjectsDestroyInLevel.ToString();
            }
            // If both object and checkpoint targets exist, the checkpoint text overwrites the
            // object text.
            if (Quest[currentQuest].CheckPointsInLevel > 0)
            {
                C_Target.text = checkPoints + " - " + Quest[currentQuest].CheckPointsInLevel.ToString();
            }
        }
        if (killsPnl.activeSelf)
        {
            C_Kills.text = enemyDead + " - " + Quest[currentQuest].KillsInLevel.ToString();
        }

        // Completion needs every counter at or above its target, time left, the latch still open
        // and no failure.
        if (currentQuest < Quest.Length && enemyDead >= Quest[currentQuest].KillsInLevel && objectDestroyed >= Quest[currentQuest].ObjectsDestroyInLevel && timeLeft > 0 && eatCount >= Quest[currentQuest].EatsInLevel && checkPoints >= Quest[currentQuest].CheckPointsInLevel && !temp && !Failed)
        {
            temp = true;
            StartCoroutine(wait(1.5f));
        }
    }

    public void GainExp(int exp)
    {
        // Experience is passed on only in free mode.
        if (isFreeModeActive)
        {
            Player[0].GetComponent<StatusC>().gainEXP(exp);
        }
    }
}
