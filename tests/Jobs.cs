/*
 * Drives the example through Program.Run with the commands a player types, then checks the console
 * text it prints and a few fields read off the stubs. All tests share the static engine state. For
 * that reason parallel runs are off, and the constructor resets the object list, any open ad, the
 * time scale and the saved best score before loading the menu again. Run clears the captured
 * console first, so each call returns only its own lines. Game goes from the menu into the game
 * scene and two frames in before running its commands.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The jobs, played through the example's commands and read off what it prints.
public class Jobs
{
    readonly StringWriter console = new();

    public Jobs()
    {
        Console.SetOut(console);
        Engine.objects.Clear();
        // With no ad showing this does nothing; otherwise it closes an ad a previous test left
        // open, which would keep IsReady false.
        Advertisement.End(ShowResult.Failed);
        Time.timeScale = 1;
        PlayerPrefs.SetInt("bS", 0);
        Program.Start();
    }

    string Run(params string[] lines)
    {
        console.GetStringBuilder().Clear();
        foreach (var line in lines) Program.Run(line);
        return console.ToString();
    }

    string Game(params string[] lines)
    {
        // The two waited frames give the new scene's scripts their first Start and Update before
        // the test's commands.
        Run("Menu Play", "Fader LoadScene", "wait 0.04");
        return Run(lines);
    }

    string CameraAt(float x)
    {
        // The hammer goes 2 left of x because the camera sits 2 ahead of it, as RunAndCamera shows
        // with Hammer 2.2 and Camera 4.2.
        GameObject.Find("Hammer").transform.position = new Vector2(x - 2, 0);
        return Run("wait 0.02");
    }

    static void Has(string output, params string[] texts) => Assert.All(texts, text => Assert.Contains(text, output));

    static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    [Fact]
    public void MenuPlay() => Has(Run("Menu Play", "Fader LoadScene"), "Menu 0 0 False", "Fader plays FadeOut", "Hammer 0 0");

    [Fact]
    public void TitleShakesAndComesBack()
    {
        Has(Run("Title Tap"), "Title plays tap at 0.4");
        Assert.DoesNotContain("Title 0 0", Run("wait 0.02"));
        Has(Run("wait 1"), "Title 0 0");
    }

    [Fact]
    public void GameStart()
    {
        Game();
        Assert.InRange(Get<AudioSource>("Ambience").time, 0.001f, 60);
        Assert.Equal(-16, Physics.gravity.y);
    }

    [Fact]
    public void FirstTap()
    {
        Has(Game("tap"), "Hammer plays jump at 1", "Hammer plays Jump from 0.5");
        var body = Get<Rigidbody>("Hammer");
        Assert.Equal((false, 5.5f), (body.isKinematic, body.velocity.y));
    }

    [Fact]
    public void Swing()
    {
        Game("tap");
        Assert.DoesNotContain("jump", Run("wait 0.1"));
        var animator = Get<Animator>("Hammer");
        Run("tap");
        Assert.Equal(1.25f, animator.speed);
        Run("wait 0.4");
        Assert.Equal(0.75f, animator.speed);
    }

    [Fact]
    public void RunAndCamera() => Has(Game("wait 1", "tap", "wait 1"), "Hammer 0 0", "Hammer 2.2 0", "Camera 4.2 0");

    [Fact]
    public void Presses()
    {
        // Presses come every 3.5 from 8.5 on.
        Has(Game("wait 0.2"), "Presses 8.5", "Presses 12 ", "Presses 15.5", "Presses 19 ", "Presses 22.5");
        Assert.All(Engine.objects.Where(o => o.name == "Press"), p => Assert.InRange(p.transform.position.y, -1.2f, 1.2f));
        // The press at 8.5 stays while the camera is at 23.5, 15 behind, and is gone at 23.6.
        Assert.Contains("Presses 8.5", CameraAt(23.5f));
        Assert.DoesNotContain("Presses 8.5", CameraAt(23.6f));
    }

    [Fact]
    public void Tunnels()
    {
        Has(Game("wait 0.02"), "Tunnel 30 0", "Tunnel 60 0");
        Assert.Equal(-90, GameObject.Find("Tunnel").transform.eulerAngles.x);
        // Likewise the tunnel at 30 lasts until the camera passes 60, 30 behind.
        Assert.Contains("Tunnel 30", CameraAt(60));
        Assert.DoesNotContain("Tunnel 30", CameraAt(60.1f));
    }

    [Fact]
    public void Scoring() => Has(Game("Hammer OnTriggerExit", "Hammer OnTriggerExit"), "Hammer plays point at 0.5", "Score 0 0 1", "Score 0 0 2");

    [Fact]
    public void CrashOnceAndForAll()
    {
        // The second collision and the tap after the crash must change nothing: the hammer never
        // reaches x 4, and Head gets just one Rigidbody.
        var output = Game("tap", "wait 1", "Hammer OnTriggerExit", "Hammer OnCollisionEnter", "Hammer OnCollisionEnter", "tap", "wait 1");
        Has(output, "Ambience stops", "GameOver 0 0", "Score: 1", "Best: 1", "NewScore", "FailLight 2.2 0");
        Assert.DoesNotContain("Hammer 4", output);
        Assert.Null(Get<Rigidbody>("Hammer"));
        Assert.Single(GameObject.Find("Head").components.OfType<Rigidbody>());
        Assert.Equal(1, PlayerPrefs.GetInt("bS", 0));
        Assert.True(Get<Animator>("GameOver").enabled);
    }

    [Fact]
    public void GameOverEvents()
    {
        Has(Game("Hammer OnCollisionEnter", "GameOver Fail", "GameOver Swoosh", "GameOver Lift"), "fail at", "jump at", "lift at");
        var output = Run("GameOver HideScore", "GameOver OkButton");
        Assert.DoesNotContain("  Score ", output);
        Has(output, "Ok 0 0 True");
    }

    [Fact]
    public void PartHitsWaitForTheirSound()
    {
        var output = Game("Head OnCollisionEnter", "Head OnCollisionEnter", "Handle OnCollisionEnter", "wait 0.52", "Head OnCollisionEnter");
        // Head, a second Head within its 0.5 s clip, Handle, and Head after 0.52 s make three
        // plays, so the split gives four pieces.
        Assert.Equal(4, output.Split(" plays hit at 0.5").Length);
    }

    [Fact]
    public void OkRestarts()
    {
        Game("Fader TurnOffFader", "Hammer OnTriggerExit", "Hammer OnCollisionEnter", "GameOver OkButton");
        var holder = GameObject.Find("DontDestroyOnLoad");
        Has(Run("Hammer Ok"), "Ok 0 0 False", "Fader 0 0", "Fader plays FadeOut");
        Assert.Equal(1, holder.GetComponent<DDOL>().restartCounter);
        var output = Run("Fader LoadScene", "wait 0.02", "Hammer OnTriggerExit", "Hammer OnCollisionEnter");
        Has(output, "Best: 1");
        Assert.DoesNotContain("NewScore", output);
        // Reloading must not add a second DontDestroyOnLoad holder.
        Assert.Equal(new[] { holder }, Engine.objects.Where(o => o.name == holder.name));
        Assert.DoesNotContain("Fader 0 0", Run("Fader TurnOffFader"));
    }

    /// <summary>
    /// The times sit just under 30, 20 and 15 seconds; the 0.2 s wait after the restart carries
    /// each past its mark.
    /// </summary>
    [Theory]
    [InlineData(1, "29.9", "Finished")]
    [InlineData(2, "19.9", "Skipped")]
    [InlineData(3, "14.9", "Failed")]
    public void AdsAfterRestartsAndTime(int restarts, string justUnder, string result)
    {
        Game("wait " + justUnder);
        var ddol = Get<DDOL>("DontDestroyOnLoad");
        ddol.restartCounter = restarts - 1;
        Run("Hammer OnCollisionEnter", "Hammer Ok", "wait 0.2");
        Advertisement.Show("other", new ShowOptions());
        // Another ad is still showing, so none starts and the counter stays at restarts.
        ddol.ShowAd();
        Assert.Equal(restarts, ddol.restartCounter);
        Run("ad " + result);
        ddol.ShowAd();
        // Once that ad ends, the ad shows: the counter resets and time stops.
        Assert.Equal((0, 0f), (ddol.restartCounter, Time.timeScale));
        Run("ad " + result, "wait 14.9");
        ddol.restartCounter = 3;
        ddol.ShowAd();
        // After that ad ends, 14.9 s is too short even for three restarts, so nothing changes.
        Assert.Equal((3, 1f), (ddol.restartCounter, Time.timeScale));
    }
}
