using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests take turns in it.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty scene, with the shared static values back at their start.
/// </summary>
public abstract class Scene
{
    protected Scene()
    {
        Engine.Reset();
        Values.layerZ = 0f;
        Values.interactDistance = 1f;
        StoreSFXValue.volume = 0f;
        StoreMusicValue.volume = 0f;
        Screen.width = 1280;
        Screen.height = 720;
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame(Level.Step);
    }

    /// <summary>What the scripts and the device stand-ins print while the action runs.</summary>
    protected static string Printed(System.Action action)
    {
        TextWriter old = Console.Out;
        StringWriter text = new StringWriter();
        Console.SetOut(text);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(old);
        }
        return text.ToString();
    }
}
