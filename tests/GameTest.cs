using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the program afresh with nothing saved, and plays it with typed commands.
public abstract class GameTest
{
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        Console.SetOut(output);
        Console.SetError(TextWriter.Null);
    }

    protected string Output => output.ToString();

    protected static void Play(params string[] commands)
    {
        foreach (var command in commands) Host.Execute(command);
    }

    protected static GameObject Find(string name) => Host.Find(name);

    protected static GameObject Tagged(string tag) => GameObject.FindGameObjectWithTag(tag);

    // From scene 0 through the level selection and the loading screen into a level.
    protected static void StartLevel(int level)
    {
        Host.Start();
        Play("click PlayButton", "click " + level, "click NextButton", "wait 0.5");
    }

    // Into level 1 with a steering type saved, the accelerator set to speed 10.
    protected static void Drive()
    {
        PlayerPrefs.SetInt("SteeringType", 1);
        StartLevel(1);
        Play("slide AccelSlider 0.4");
    }

    protected static Transform Engine => Tagged("Cop").transform;

    // Runs frames until the condition holds, at most the given seconds.
    protected static void WaitUntil(Func<bool> condition, float seconds = 60)
    {
        for (float t = 0; t < seconds && !condition(); t += 0.05f) Host.Wait(0.05f);
        Assert.True(condition());
    }

    // Brakes before the first station and stops in it, then drives on after the stop.
    protected static void StopAtStation()
    {
        WaitUntil(() => Engine.position.z > 118);
        Play("click Brake");
        WaitUntil(() => Tagged("HudMenu") == null);
        Host.Wait(4.1f);
        Play("slide AccelSlider 0.4");
    }
}
