/*
 * Base for the game's tests: the constructor clears static state the tests share, redirects
 * Console output into a StringWriter that tests search for printed ad and leaderboard lines, and
 * launches the scene; Run passes each command line to the scene and joins the replies with
 * newlines.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from empty PlayerPrefs and a freshly loaded scene, the one example/ builds.</summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter stdout = Console.Out;
    protected readonly StringWriter output = new StringWriter();
    protected Scene scene;

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.scripted.Clear();
        Store.answersPaid = false;
        // Redirected before Launch so the ad requests printed during launch are captured.
        Console.SetOut(output);
        scene = Scene.Launch();
    }

    public void Dispose() => Console.SetOut(stdout);

    protected string Run(params string[] lines) => string.Join("\n", lines.Select(scene.Run));

    protected void Play() => Run("click ShopUI BackButton", "click ClickHere ClickHere");

    protected GameManagerData GM => GameManagerData.GM;
}
