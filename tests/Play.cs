// Drives the game as the player does, through the start program's scenes and commands, with its own
// save folder and the log captured.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play : IDisposable
{
    public readonly StringWriter Output = new StringWriter();
    /// <summary>What the scripts threw: the stand-in logs it and goes on, as the engine does.</summary>
    public readonly StringWriter Errors = new StringWriter();
    public readonly string Dir;
    readonly TextWriter console = Console.Out, errorConsole = Console.Error;
    readonly bool keep;

    /// <summary>A run of the game; with a folder, on the saves and preferences that an earlier run left there.</summary>
    public Play(string dir = null)
    {
        keep = dir != null;
        Dir = dir ?? Path.Combine(Path.GetTempPath(), "iris-tests-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", Dir);
        Console.SetOut(Output);
        Console.SetError(Errors);
        UnityEngine.Random.InitState(7);
        Program.Start(Output);
    }

    public void Do(params string[] commands) { foreach (var c in commands) Program.Run(c, Output); }

    public GameObject Find(string path) => Program.Find(path);
    public T Get<T>(string path) => Program.Component<T>(path);
    public IrisBase Iris => Get<IrisBase>("Iris");
    public bool Playing(string sound) => System.Linq.Enumerable.First(Get<AudioManager>("AudioManager").sounds, s => s.name == sound).source.isPlaying;
    /// <summary>Places an object in a level (the levels lie at depth 933).</summary>
    public static void Put(GameObject g, float x, float y = 0) => g.transform.position = new Vector3(x, y, 933);

    /// <summary>A saved game named Ann loaded from the first slot (hub_world), then the scene asked for.</summary>
    public IrisBase Enter(string scene = "hub_world")
    {
        SaveSystem.CreateNewSave("Ann");
        Do("click Start", "click \"Game 1\"");
        if (scene != "hub_world") { UnityEngine.SceneManagement.SceneManager.LoadScene(scene); Engine.Step(); }
        Do("wait 1");
        return Iris;
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Console.SetError(errorConsole);
        Engine.Reset();
        if (!keep && Directory.Exists(Dir)) Directory.Delete(Dir, true);
        Assert.Equal("", Errors.ToString());
    }
}
