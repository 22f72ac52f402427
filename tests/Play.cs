using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game keeps its state in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the example does and plays it through the example's commands.</summary>
static class Play
{
    static bool _started;
    static StringWriter _output;

    /// <summary>What the game printed since the test began.</summary>
    public static string Output
    {
        get { return _output.ToString(); }
    }

    /// <summary>The world map of a game with this saved progress, the first map shown since the start.</summary>
    public static void Map(int completed = 0, int selected = 0)
    {
        _output = new StringWriter();
        Console.SetOut(_output);
        if (!_started)
            Scenes.Start();
        _started = true;
        Engine.Frame();
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("LastCompletedStage", completed);
        PlayerPrefs.SetInt("LastUnlockedStage", completed);
        PlayerPrefs.SetInt("LastSelectedLevel", selected);
        InitializeWorld.FirstShow = true;
        Music.Instance.Playable = true;
        Load("WorldMap");
        WorldManager.HideStore();
        WorldManager.HideLevelSelect();
    }

    /// <summary>Stage 1 chosen on the map, its level showing the intro.</summary>
    public static void Level()
    {
        Map();
        Run("click Stage1");
        Run("send LevelSelect Play");
        Run("wait 0.1");
    }

    public static void Load(string scene)
    {
        Application.LoadLevel(scene);
        Engine.Frame();
        Engine.Frame();
    }

    public static void Run(string command)
    {
        Program.Run(command);
    }

    public static void Until(Func<bool> condition, float seconds = 150)
    {
        for (int frame = 0; frame < seconds * 60 && !condition(); frame++)
            Engine.Frame();
        Assert.True(condition());
    }

    public static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    public static Transform Bunny
    {
        get { return GameManager.Player.transform; }
    }

    public static bool Open(string window)
    {
        return Find(window).transform.FindChild("Window").gameObject.activeInHierarchy;
    }
}
