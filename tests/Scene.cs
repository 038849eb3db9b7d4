/*
 * Test helpers that build a falling circle body, advance engine frames, and capture what an action
 * writes to the console. Parallel runs are off because every test resets one static engine, and
 * Printed swaps the process-wide console.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds scene pieces as a scene file would, and runs frames.
/// </summary>
public static class Scene
{
    public static GameObject Body(string name, float x, float y)
    {
        GameObject body = new GameObject(name);
        body.transform.position = new Vector3(x, y, 0f);
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<CircleCollider2D>();
        return body;
    }

    public static void Run(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.Step();
        }
    }

    public static string Printed(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            action();
        }
        finally
        {
            // Restored in finally, so a failing action still leaves the console as it was.
            Console.SetOut(console);
        }
        return printed.ToString();
    }
}
