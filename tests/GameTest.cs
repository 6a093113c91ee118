using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example's scenes for a test, runs its commands and keeps what it prints.
/// </summary>
public abstract class GameTest
{
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(output);
    }

    protected string Log => output.ToString();

    protected static PlayerMovement Player => PlayerMovement.Instance;

    protected static void Start(string scene) => Program.Start(scene);

    protected static void Run(params string[] commands)
    {
        foreach (var command in commands)
            Program.Run(command);
    }

    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static bool Shown(string name) => GameObject.Find(name) != null;

    protected static void PutPlayerAt(float x, float y) => Player.transform.position = new Vector3(x, y);

    /// <summary>Lifts the player to y 20, so both first-area sections are live above the start.</summary>
    protected static void Climb()
    {
        PutPlayerAt(0, 20);
        Run("wait 0.033");
    }

    protected static Transform Piece(string section, string name) => GameObject.Find(section + "(Clone)").transform.Find(name);
}
