using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game started as example/ starts it, in folders of its own, with the statics of the game and
/// of the stand-ins as a new process has them. The game's output is kept in Log.
/// </summary>
public sealed class Play : IDisposable
{
    public string Folder = Directory.CreateTempSubdirectory("coin-pusher-").FullName;
    public Host Host;
    public StringWriter Log;
    TextWriter console = Console.Out;
    static List<(FieldInfo, object)> initial;
    RuntimePlatform platform;

    public Play(string board = null, RuntimePlatform platform = RuntimePlatform.LinuxEditor)
    {
        this.platform = platform;
        Directory.CreateDirectory(Path.Combine(Folder, "StreamingAssets"));
        File.WriteAllText(Path.Combine(Folder, "StreamingAssets", "CoinPositions.txt"),
            board ?? File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "StreamingAssets", "CoinPositions.txt")));
        Launch();
    }

    /// <summary>Starts the game again on the same saved data, as a new process would.</summary>
    public void Launch()
    {
        // The statics as they were before anything ran, with a new empty copy of each collection
        // or other object that a run may change.
        initial ??= new[] { typeof(GameManager), typeof(UnityEngine.Object) }.SelectMany(t => t.Assembly.GetTypes())
            .Where(t => !t.ContainsGenericParameters)
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToList();
        foreach (var (field, value) in initial)
        {
            bool renewable = value != null && !(value is string) && value.GetType().IsClass
                && value.GetType().GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null;
            field.SetValue(null, renewable ? Activator.CreateInstance(value.GetType(), true) : value);
        }
        Application.streamingAssetsPath = Path.Combine(Folder, "StreamingAssets");
        Application.persistentDataPath = Path.Combine(Folder, "PersistentData");
        Application.platform = platform;
        Log = new StringWriter();
        Console.SetOut(Log);
        Host = new Host();
    }

    public void Do(params string[] commands)
    {
        foreach (var command in commands)
        {
            Host.Do(command);
        }
    }

    /// <summary>Starts play from the first popup, as the player does after launch.</summary>
    public void StartPlaying()
    {
        Do("wait 6.5", "click UiController.FirstTimePopupPlayGame");
    }

    public static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    public GameObject Screen(string name) => Host.scene.Screens.Find(s => s.name == name);
    public List<string> Triggers(string screen) => Screen(screen).GetComponent<Animator>().triggers;
    public int Count(string line) => Log.ToString().Split(line).Length - 1;
    public int Coins => int.Parse(Host.scene.Coins.text);
    public int Gems => int.Parse(Host.scene.Gems.text);
    public string Saved(string file) => File.ReadAllText(Path.Combine(Folder, "StreamingAssets", file));

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.Delete(Folder, true);
    }
}
