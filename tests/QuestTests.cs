/*
 * Checks the game scene's quest flow through GameTest. Level loads level selection and then the
 * game on a 1-based level, and Quest(i) also waits 1.2 s and calls StartGame, so quest index i
 * plays level i + 1. The tests set QuestManager counters or player status directly, call the
 * methods the panels' buttons call, and read panels, texts, PlayerPrefs and coins. At 0.02 s per
 * frame, timers and delayed panels are asserted only after Run has passed enough simulated time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The game scene's quest flow: QuestManager with the player, timer, revive, ads and buttons.</summary>
public class QuestTests : GameTest
{
    /// <summary>
    /// Without Tutorial saved, level 3 opens the tutorial panel and not the instructions. With
    /// Tutorial saved, quest index 2 shows its objective after 1.2 s, and FreeMode 1 starts the
    /// same level in free mode.
    /// </summary>
    [Fact]
    public void SceneStartPicksTutorialSavedQuestOrFreeMode()
    {
        Level(3, tutorialDone: false);
        Assert.True(Shown("TutorialPnl"));
        Assert.False(Shown("InstructionPanel"));

        Level(3);
        Run(1.2f);
        Assert.Equal(2, Q.currentQuest);
        Assert.Equal("Kill two sharks.", TextOf("InstructionText"));

        PlayerPrefs.SetInt("FreeMode", 1);
        Level(3);
        Assert.True(Q.isFreeModeActive);
        Assert.True(Shown("FreeModeHint"));
    }

    /// <summary>
    /// Runs twice: once stepping through every tutorial page with Next, and once skipping after
    /// page 1. Both end with Tutorial saved as 1 and Game reloaded with the instruction panel.
    /// </summary>
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TutorialStepsThroughItsControlsThenLoadsTheQuest(bool skip)
    {
        Level(1, tutorialDone: false);
        Run(1);
        Assert.True(Shown("Joystick") && Shown("Hand0") && Shown("NextBtn"));
        Assert.False(Shown("AttackBtn"));
        Assert.Equal("Swim with the joystick.", TextOf("TutorialText"));
        Get<Tutorial>("TutorialPnl").Next();
        Run(1);
        Assert.False(Shown("Hand0"));
        Assert.True(Shown("AttackBtn") && Shown("Hand1"));
        Assert.Equal("Tap to bite.", TextOf("TutorialText"));
        // Calls Next four more times, for steps 2 to 5, only when not skipping.
        for (int step = 2; step <= 5 && !skip; step++)
        {
            Get<Tutorial>("TutorialPnl").Next();
            Run(1);
        }
        if (skip) Get<Tutorial>("TutorialPnl").SkipTutorial();
        // 0.06 s is three frames, which gives time for the scene reload that follows the
        // tutorial's end.
        Run(0.06f);
        Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.True(Shown("InstructionPanel"));
    }

    [Fact]
    public void QuestStartsWithItsCountersAndCompletesWhenEveryGoalIsMet()
    {
        // Quest index 5 asks for three eats with a friend. Only the eats panel shows, and Friend2
        // is placed at the player's position.
        Quest(5);
        Assert.Equal("Eat three fish with your friend.", TextOf("QuestText"));
        Assert.True(Shown("EatsPnl"));
        Assert.False(Shown("KillsPnl") || Shown("TargetPnl") || Shown("TimePnl"));
        Assert.True(Shown("Friend2"));
        Assert.False(Shown("Friend1"));
        Assert.Equal(Find("Player").transform.position, Find("Friend2").transform.position);

        // Two eats show 2 - 3 with no success. The 4 s run gives a delayed success panel time to
        // appear.
        Q.eatCount = 2;
        Q.CheckQuestProgress();
        Run(4);
        Assert.Equal("2 - 3", TextOf("EatsText"));
        Assert.False(Shown("SuccessPanel"));

        // Checking twice at three eats still pays once: the score, between 100 and 299, equals the
        // coin total.
        Q.eatCount = 3;
        Q.CheckQuestProgress();
        Q.CheckQuestProgress();
        Run(4);
        Assert.True(Shown("SuccessPanel"));
        Assert.True(Get<UnityEngine.UI.Button>("NextLevelBtn").interactable);
        Assert.InRange(Q.currentScore, 100, 299);
        Assert.Equal(Q.currentScore, Coins);
        Assert.Equal(Q.currentScore.ToString(), TextOf("SuccessScore"));
        // The quest's own level object, Level6 for index 5, is hidden after success.
        Assert.False(Shown("Level6"));
    }

    [Theory]
    [InlineData(3, "RateUsPanel")]
    [InlineData(9, "RateUsPanel")]
    [InlineData(0, "SuccessPanel")]
    [InlineData(24, "QuestEndPanel")]
    public void CompletionShowsRateUsEveryThirdQuestAndTheEndOnTheLast(int quest, string panel)
    {
        // Completing quest 3 or 9 shows the rate-us panel instead of the success panel, and quest
        // 0 shows the success panel. The last quest, 24, shows the end panel and pays 1000 coins.
        Quest(quest);
        Q.QuestCompleted();
        Assert.True(Shown(panel));
        // SuccessPanel must be shown exactly when it is the expected panel.
        Assert.Equal(panel == "SuccessPanel", Shown("SuccessPanel"));
        if (quest == 24) Assert.Equal(1000, Coins);
    }

    [Fact]
    public void TimerCountsDownOffersExtraTimeThenFails()
    {
        // 01:04 left after 25.5 s fits a limit of about 90 s. When time runs out, the clock reads
        // 00 : 00, with spaces, and the extra-time panel shows rather than the revive panel.
        Quest(2);
        Q.currentScore = 50;
        Run(25.5f);
        Assert.Equal("01:04", TextOf("TimeText"));
        Run(65);
        Assert.True(Shown("ResetTimePnl"));
        Assert.Equal("00 : 00", TextOf("TimeText"));
        Assert.False(Shown("RevivePanel"));

        // ResetTime gives about another 60 s: the clock reads 00:58 after 1.5 s, and time runs out
        // again within the next 60 s.
        Q.ResetTime();
        Run(1.5f);
        Assert.Equal("00:58", TextOf("TimeText"));
        Assert.False(Shown("ResetTimePnl"));
        Run(60);
        Assert.True(Shown("ResetTimePnl"));

        // QuestFail pays the current score of 50 as coins and shows it. Once failed, meeting a
        // check-point goal no longer opens the success panel.
        Q.QuestFail();
        Assert.True(Shown("FailurePanel"));
        Assert.True(Q.Failed);
        Assert.Equal(50, Coins);
        Assert.Equal("50", TextOf("FailScore"));
        Q.checkPoints = 2;
        Q.CheckQuestProgress();
        Run(4);
        Assert.False(Shown("SuccessPanel"));
    }

    [Fact]
    public void DeadPlayerGetsTheRevivePanelAndAPaidReviveCostsACoinThousand()
    {
        // Death with health and mana at 0 shows the revive panel and untags the player.
        Quest(2);
        PlayerStatus.health = 0;
        PlayerStatus.mana = 0;
        PlayerStatus.Death();
        Assert.True(Shown("RevivePanel"));
        Assert.Equal("Untagged", Find("Player").tag);

        // A paid revive takes 1000 of the 1500 coins, sets health to 77 and mana to 70, and
        // restores the Player tag. A free revive right after sets health to 110.
        SIS.DBManager.IncreaseFunds("coins", 1500);
        Q.RevivePlayer(true);
        Assert.Equal(500, Coins);
        Assert.Equal(77, PlayerStatus.health);
        Assert.Equal(70, PlayerStatus.mana);
        Assert.False(PlayerStatus.dead);
        Assert.False(Shown("RevivePanel"));
        Assert.Equal("Player", Find("Player").tag);
        Q.RevivePlayer(false);
        Assert.Equal(110, PlayerStatus.health);
    }

    [Fact]
    public void ReviveWithTooFewCoinsIsRefusedAndAFreeReviveGivesFortyPercent()
    {
        // At quest index 15 with 999 coins, a paid revive is refused: the panel stays, and coins
        // and health are unchanged.
        Quest(15);
        Vector3 start = Find("Level16").transform.position;
        Find("Player").transform.position = start + new Vector3(30, 0, 0);
        PlayerStatus.health = 0;
        PlayerStatus.Death();
        SIS.DBManager.IncreaseFunds("coins", 999);
        Q.RevivePlayer(true);
        Assert.True(Shown("RevivePanel"));
        Assert.Equal(999, Coins);
        Assert.Equal(0, PlayerStatus.health);

        // The free revive sets health to 70 and moves the player back to Level16's position, 30
        // units from where it died.
        Q.RevivePlayer(false);
        Assert.Equal(70, PlayerStatus.health);
        Assert.Equal(start, Find("Player").transform.position);
    }

    [Fact]
    public void RewardedVideosReviveDoubleTheRewardOrAddTime()
    {
        // Video 1 revives with health 44. Video 2 shows a doubled score of 200 while coins hold
        // 100, and hides its button. Video 3, once time has run out, closes the extra-time panel
        // and gives the same time as ResetTime.
        Quest(2);
        PlayerStatus.health = 0;
        PlayerStatus.Death();
        Q.WatchVideoForReviveAndReward(1);
        Assert.False(Shown("RevivePanel"));
        Assert.Equal(44, PlayerStatus.health);

        Q.currentScore = 100;
        Q.WatchVideoForReviveAndReward(2);
        Assert.Equal(100, Coins);
        Assert.Equal("200", TextOf("SuccessScore"));
        Assert.False(Shown("DoubleRewardBtn"));

        Run(91);
        Assert.True(Shown("ResetTimePnl"));
        Q.WatchVideoForReviveAndReward(3);
        Assert.False(Shown("ResetTimePnl"));
        Run(1.5f);
        Assert.Equal("00:58", TextOf("TimeText"));
    }

    [Fact]
    public void FlowButtonsMoveBetweenScenesAndPanels()
    {
        // The shop swaps the canvases and untags the player until it is closed, and closing
        // restores the main canvas with the map. QuestPnlController sets the Open flag on the
        // quest panel's animator.
        Quest(0);
        Q.GoToShop();
        Assert.True(Shown("IAPCanvas"));
        Assert.False(Shown("MainCanvas") || Shown("PopUpCanvas"));
        Assert.Equal("Untagged", Find("Player").tag);
        Q.CloseShop();
        Assert.True(Shown("MainCanvas") && Shown("MapPnl"));
        Assert.Equal("Player", Find("Player").tag);

        Q.QuestPnlController();
        Assert.True(Get<Animator>("QuestPanel").GetBool("Open"));

        // Completion shows a native ad panel, and NativeDestroy logs its close and hides it.
        // NextQuest logs a Java video ad call, loads level selection and stores 2 or 3 stars for
        // level 1.
        Q.QuestCompleted();
        Assert.True(Shown("NativePnl"));
        Assert.Contains("Facebook native ad closed", Printed(Q.NativeDestroy));
        Assert.False(Shown("NativePnl"));
        Assert.Contains("showVideoAd", Printed(Q.NextQuest));
        Run(0.02f);
        Assert.Equal("LevelSelection", SceneManager.GetActiveScene().name);
        Assert.InRange(PlayerPrefs.GetInt("Stars1"), 2, 3);

        // RetryQuest reloads Game with a new QuestManager. Q reads QuestManager.ins on each use,
        // so it sees the new instance.
        Quest(0);
        QuestManager retried = Q;
        Q.RetryQuest();
        Run(0.02f);
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.NotSame(retried, Q);
        Q.GotoHome();
        Run(0.02f);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PauseStopsTimeOnceThePanelIsOpenAndResumeGoesOn()
    {
        // Pause shows both panels at once, but the time scale reaches 0 and Resume becomes
        // interactable only after a second has run. From then on the clock stays frozen through
        // five more seconds.
        Quest(2);
        Q.Pause();
        Assert.True(Shown("PausePanel") && Shown("AdmobNativePnl"));
        Run(1);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Get<UnityEngine.UI.Button>("ResumeBtn").interactable);
        string time = TextOf("TimeText");
        Run(5);
        Assert.Equal(time, TextOf("TimeText"));

        // Resume restores a time scale of 1 and hides both panels, and two seconds later the clock
        // has moved.
        Q.Resume();
        Run(2);
        Assert.Equal(1, Time.timeScale);
        Assert.NotEqual(time, TextOf("TimeText"));
        Assert.False(Shown("PausePanel") || Shown("AdmobNativePnl"));
    }

    [Fact]
    public void FreeModeRaisesStatsByOutfitAndSavesThemOnFailure()
    {
        // Free mode with setTexture 2 gives max mana 190 and an attack bonus of 10 after 0.1 s.
        // StartGame then shows the free-mode text along with Friend1.
        PlayerPrefs.SetInt("FreeMode", 1);
        PlayerPrefs.SetInt("setTexture", 2);
        Level(1);
        Run(0.1f);
        Assert.Equal(190, PlayerStatus.maxMana);
        Assert.Equal(10, PlayerStatus.addAtk);
        Q.StartGame();
        Assert.Equal("Hunt, Eat & Kill & Increase your Level.", TextOf("QuestText"));
        Assert.True(Shown("FreeMode") && Shown("Friend1"));

        // Touching a free fish with the player's body counts as one eat after 4.1 s, with exp
        // between 25 and 49. GainExp(80) then brings the player to level 2.
        Assert.True(Touch("PlayerBody", "FreeFish0"));
        Run(4.1f);
        Assert.Equal(1, Q.eatCount);
        Assert.InRange(PlayerStatus.exp, 25, 49);
        Q.GainExp(80);
        Assert.Equal(2, PlayerStatus.level);

        // A failure in free mode shows the revive panel and saves the player's level, MP and exp
        // in PlayerPrefs.
        Q.QuestFail();
        Assert.True(Shown("RevivePanel"));
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
        Assert.Equal(190, PlayerPrefs.GetInt("MP"));
        Assert.Equal(PlayerStatus.exp, PlayerPrefs.GetInt("Exp"));
    }

    [Fact]
    public void EnemyKillsCountTowardTheQuest()
    {
        // A second Death on the same shark counts only once: enemyDead is 1 and KillsText reads 1
        // - 2. After a frame, Find no longer gives a live shark, and the second shark's death
        // meets the two-kill goal.
        Quest(2);
        Get<StatusC>("Shark2_0").Death();
        Get<StatusC>("Shark2_0").Death();
        Run(0.02f);
        Assert.Equal(1, Q.enemyDead);
        Assert.Equal("1 - 2", TextOf("KillsText"));
        Assert.False(Find("Shark2_0"));
        Get<StatusC>("Shark2_1").Death();
        Run(4);
        Assert.True(Shown("SuccessPanel"));
    }
}
