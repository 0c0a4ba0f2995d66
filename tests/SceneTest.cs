using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the example's scenes and drives them through the stand-in's host side, frame by frame,
/// as the example does.
/// </summary>
public abstract class SceneTest
{
    protected const float Frame = 1f / 60;

    protected static void Load(string scene)
    {
        Scenes.Register();
        Host.Held.Clear();
        Host.Axes.Clear();
        Host.Output.Clear();
        Host.QuitRequested = false;
        Time.timeScale = 1;
        Host.Load(scene);
    }

    protected static void Frames(int count = 1)
    {
        for (int i = 0; i < count; i++)
            Host.Step(Frame);
    }

    protected static void Run(float seconds) { Frames((int)Math.Round(seconds / Frame)); }

    /// <summary>Holds a key or button for some frames, then releases it for one.</summary>
    protected static void Hold(string name, int frames = 1)
    {
        Host.Held.Add(name);
        Frames(frames);
        Host.Held.Remove(name);
        Frames();
    }

    protected static void Axis(string name, float value, int frames)
    {
        Host.Axes[name] = value;
        Frames(frames);
        Host.Axes.Remove(name);
        Frames();
    }

    protected static void Click(string text)
    {
        Host.Click(text);
        Frames(2);
    }

    protected static void Trigger(string message, string obj, string other)
    {
        Host.Trigger(message, Find(obj), Find(other));
        Frames();
    }

    protected static GameObject Find(string name) { return Host.Find(name); }

    protected static T Get<T>(string name) { return Find(name).GetComponent<T>(); }

    protected static bool Logged(string line) { return Host.Output.Contains(line); }
}
