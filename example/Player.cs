// The player: the host's part. It builds the game scene and runs frames of 1/60 s on the engine
// stand-in, reading one command a line: press X Y, move X Y, release X Y, key NAME, wait S, list.
using System;
using System.Globalization;
using UnityEngine;

public static class Player
{
    const float FrameTime = 1 / 60f;
    static string[] behaviours = { "fire_plus_free" };

    // "Main Camera" at the origin looking along +z with the named behaviours, "null_obj" and "FireHalo".
    public static void BuildScene(string level)
    {
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        foreach (var name in behaviours)
            camera.AddComponent(Host.FindType(name) ?? throw new ArgumentException("no behaviour " + name));
        new GameObject("null_obj");
        new GameObject("FireHalo").AddComponent<Renderer>();
    }

    public static void Start(params string[] cameraBehaviours)
    {
        if (cameraBehaviours.Length > 0) behaviours = cameraBehaviours;
        Host.SceneBuilder = BuildScene;
        Host.Load("level01");
    }

    public static void Main(string[] args)
    {
        Start(args);
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
            switch (words[0])
            {
                case "press":
                case "move":
                case "release":
                    Input.SetPointer(Number(1), Number(2));
                    if (words[0] != "move") Input.SetButton(words[0] == "press");
                    Host.Step(FrameTime);
                    break;
                case "key":
                    Input.ReleaseKey(Enum.Parse<KeyCode>(words[1]));
                    Host.Step(FrameTime);
                    break;
                case "wait":
                    for (var n = (int)Math.Round(Number(1) / FrameTime); n > 0 && !Host.QuitRequested; n--) Host.Step(FrameTime);
                    break;
                case "list":
                    foreach (var g in Host.Objects)
                        Console.WriteLine($"{g.name} {g.tag} {g.transform.position} {g.transform.localScale}");
                    break;
                default:
                    Console.WriteLine("unknown command: " + line);
                    break;
            }
        }
    }
}
