// The start: plays the host's part, as Unity's player would. It registers the scenes, loads the
// first one, then runs the commands read from standard input, printing the state after each.
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public static class Program
{
    static bool quit;

    static Program()
    {
        Application.quitting += () => quit = true;
    }

    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "MainMenu");
        Console.WriteLine(State());
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            Run(line);
            Console.WriteLine(State());
        }
    }

    public static void Start(string scene)
    {
        quit = false;
        Engine.Reset();
        Scenes.Register();
        SceneManager.LoadScene(scene);
    }

    /// <summary>click, press NAME, wait SECONDS, send OBJECT METHOD [ARG], screen W H.</summary>
    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "click":
                Input.Press("mouse0");
                break;
            case "press":
                Input.Press(words[1]);
                break;
            case "wait":
                for (int frames = (int)Math.Round(Number(words[1]) * 60); frames > 0 && !quit; frames--)
                    Engine.Step(1f / 60);
                break;
            case "send":
                var target = GameObject.Find(words[1]);
                if (target == null)
                    Console.WriteLine("No active object " + words[1]);
                else
                    target.SendMessage(words[2], words.Length > 3 ? Number(words[3]) : null);
                break;
            case "screen":
                Screen.width = int.Parse(words[1]);
                Screen.height = int.Parse(words[2]);
                break;
            case null:
                break;
            default:
                Console.WriteLine("Unknown command: " + line);
                break;
        }
    }

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    /// <summary>Time, scene, player and lane, camera, height text, sections, panels, time scale.</summary>
    public static string State()
    {
        var player = Object.FindObjectOfType<PlayerMovement>();
        var camera = Object.FindObjectOfType<Camera>();
        var map = Object.FindObjectOfType<MapGeneration>();
        var height = Object.FindObjectOfType<Menu_Score>()?.GetComponentInChildren<TextMeshProUGUI>();
        // The live sections, or in TestingSections the tool's stacked copies.
        var stack = map != null ? map.currentSections.Where(s => s != null).Select(s => s.transform)
            : Object.FindObjectOfType<TestingSections>()?.transform.Cast<Transform>() ?? Enumerable.Empty<Transform>();
        var sections = string.Join(", ", stack.Select(s => s.name + " y " + s.position.y));
        // A transition panel counts only while it is on screen.
        var panels = Object.FindObjectsOfType<Transform>()
            .Where(t => t.name.StartsWith("Panel_") && (!t.name.StartsWith("Panel_Transition") || Math.Abs(t.localPosition.x) < Screen.width))
            .Select(t => t.name);
        return FormattableString.Invariant(
            $"t {Time.time:F2} | {SceneManager.GetActiveScene().name} | player {player?.transform.position} {player?.curPos} | camera y {camera?.transform.position.y:F2} rect {camera?.rect} | height {height?.text} | sections [{sections}] | panels [{string.Join(", ", panels)}] | timeScale {Time.timeScale}");
    }
}
