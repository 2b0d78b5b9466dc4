// Stand-in for the Unity player (Unity does not run here): builds the placeholder scene, then runs
// frames of a fixed 1/60 s with a fixed random seed, holding the keys a key script names. Each
// script line is a frame count and the KeyCode names held for those frames (a key's first held
// frame is its GetKeyDown), or "dump"; '#' starts a comment. It prints each sound started and each
// log line with its frame number, and on "dump" and at the end every active object with a sprite.
// It ends at the script's end or when the game calls Application.Quit.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class Program
{
    private const float FrameTime = 1.0f / 60.0f;
    private const int Seed = 1;

    public static int Main(string[] args)
    {
        if (args.Length != 1)
        {
            Console.Error.WriteLine("usage: Player KEYSCRIPT");
            return 2;
        }

        int frame = 0;
        EngineLoop.Output = line => Console.WriteLine("[" + frame + "] " + line);
        UnityEngine.Random.InitState(Seed);
        GameObject root = PlaceholderScene.Build();

        foreach (string scriptLine in File.ReadAllLines(args[0]))
        {
            string[] words = scriptLine.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            if (words[0] == "dump")
            {
                Dump(root, frame);
                continue;
            }

            List<KeyCode> keys = new List<KeyCode>();
            for (int i = 1; i < words.Length; i++)
            {
                keys.Add(Enum.Parse<KeyCode>(words[i]));
            }
            for (int count = int.Parse(words[0]); count > 0; count--)
            {
                frame++;
                EngineLoop.Step(FrameTime, keys);
                if (EngineLoop.QuitRequested)
                {
                    Console.WriteLine("[" + frame + "] quit");
                    return 0;
                }
            }
        }

        Dump(root, frame);
        return 0;
    }

    private static void Dump(GameObject root, int frame)
    {
        Console.WriteLine("[" + frame + "] dump");
        foreach (SpriteRenderer renderer in root.GetComponentsInChildren<SpriteRenderer>(false))
        {
            if (renderer.sprite != null)
            {
                Vector3 position = renderer.transform.position;
                Console.WriteLine("  " + renderer.name + " (" + position.x + ", " + position.y + ") " + renderer.sprite.name + (renderer.enabled ? "" : " hidden"));
            }
        }
    }
}
