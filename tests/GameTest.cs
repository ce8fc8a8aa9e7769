using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game afresh in the host's main menu, with a fixed random seed.</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Reset();
        UnityEngine.Random.InitState(7);
        Scenes.Load("MainMenu");
    }

    protected static QuestManager Q { get { return QuestManager.ins; } }
    protected static StatusC PlayerStatus { get { return Get<StatusC>("Player"); } }
    protected static int Coins { get { return SIS.DBManager.GetFunds("coins"); } }
    protected static GameObject Find(string name) { return Scenes.Find(name); }
    protected static T Get<T>(string name) { return Find(name).GetComponent<T>(); }
    protected static string TextOf(string name) { return Get<Text>(name).text; }
    protected static bool Shown(string name) { return Find(name).activeSelf; }
    protected static void Run(float seconds) { Engine.Run(seconds); }
    protected static bool Touch(string a, string b) { return Program.Touch(Find(a), Find(b)); }

    /// <summary>Level selection, then the game scene on the given 1-based level (two frames: Loading, then the game).</summary>
    protected static void Level(int level, bool tutorialDone = true)
    {
        Scenes.Load("LevelSelection");
        if (tutorialDone) PlayerPrefs.SetInt("Tutorial", 1);
        LevelManger.ins.LoadLevel(level);
        Run(0.04f);
    }

    /// <summary>Quest index i started: its objective typed, the OK button's StartGame, and one frame.</summary>
    protected static void Quest(int index)
    {
        Level(index + 1);
        Run(1.2f);
        Q.StartGame();
        Run(0.02f);
    }

    protected static string Printed(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }
}
