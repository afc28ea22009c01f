using System;
using System.IO;
using System.Linq;
using PrideVex;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh process for each test: new saved settings, the game's static fields as at launch, what
/// the player sees and hears captured.
/// </summary>
public abstract class Play : IDisposable
{
    readonly StringWriter seen = new StringWriter();
    readonly TextWriter stdout = Console.Out;
    protected readonly string prefsFile = Path.GetTempFileName();
    protected Player player;

    protected Play()
    {
        Console.SetOut(seen);
        PlayerPrefs.Open(prefsFile);
        Container.is_launch = Container.is_watched = Container.isGooglePlayCalled = false;
        Container.video_ad_controller = Container.gift_controller = 0;
        Utilities.bannerRemoved = false;
    }

    public void Dispose()
    {
        Console.SetOut(stdout);
        File.Delete(prefsFile);
    }

    protected void Start(string scene = Scenes.Main) => player = new Player(scene);

    protected void Do(params string[] commands)
    {
        foreach (string command in commands) Assert.Null(player.Do(command));
    }

    /// <summary>What was printed since the last call.</summary>
    protected string Seen()
    {
        string text = seen.ToString();
        seen.GetStringBuilder().Clear();
        return text;
    }

    protected static Container C => UnityEngine.Object.FindObjectOfType<Container>();

    protected static GameObject[] Tagged(string tag) => Engine.Objects.Where(go => go.tag == tag).ToArray();

    /// <summary>Past the launch delay, the first tap and the intro's end: the ball rolls.</summary>
    protected void Roll() => Do("wait 2", "tap", "press active_rotating");

    /// <summary>Reloads the scene until it is the given load of this process.</summary>
    protected void LoadUntil(int load)
    {
        while (Container.video_ad_controller < load) Do("press Reload");
    }
}
