using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;
using Assets.Logic.InSceneSingletons;

// The game's singletons and the engine are static, so no two tests may run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as the host does, as a fresh program each time: new singletons, the host's
/// placeholder scene, frames of 1/60 s with the given keys held. Keeps every line the engine
/// reports.
/// </summary>
public class GameRun
{
    public readonly List<string> Output = new List<string>();
    public readonly GameObject Root;

    public GameRun()
    {
        foreach (Type type in typeof(GameManager).Assembly.GetTypes())
        {
            FieldInfo field = type.GetField("singleInstance", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            if (field != null)
            {
                field.SetValue(null, null);
            }
        }
        EngineLoop.Reset();
        EngineLoop.Output = Output.Add;
        UnityEngine.Random.InitState(1);
        Root = PlaceholderScene.Build();
    }

    public Configuration Config
    {
        get { return Configuration.SingleInstance; }
    }

    /// <summary>
    /// No spawners on any level, so only the enemies a test creates are in play.
    /// </summary>
    public void WithoutSpawners()
    {
        Array.Clear(Config.EnemySpawnersNormalPerLevel);
        Array.Clear(Config.EnemySpawnersSlowPerLevel);
        Array.Clear(Config.EnemySpawnersFastPerLevel);
    }

    public void Frames(int count, params KeyCode[] keys)
    {
        for (int i = 0; i < count; i++)
        {
            EngineLoop.Step(1.0f / 60.0f, keys);
        }
    }

    /// <summary>
    /// Waits out the title's one-second lockout, then chooses Start.
    /// </summary>
    public void StartGame()
    {
        Frames(61);
        Frames(1, KeyCode.Return);
    }

    /// <summary>
    /// An object of the scene by name, inactive ones included.
    /// </summary>
    public GameObject Object(string name)
    {
        foreach (Transform transform in Root.GetComponentsInChildren<Transform>(true))
        {
            if (transform.name == name)
            {
                return transform.gameObject;
            }
        }
        return null;
    }

    public Vector2 Position(string name)
    {
        return Object(name).transform.position;
    }

    public string Sprite(string name)
    {
        return Object(name).GetComponent<SpriteRenderer>().sprite.name;
    }

    /// <summary>
    /// The sprite names of a container's children, in order, joined: the HUD's digits read as
    /// "ScoreDigits[0]..." one per digit.
    /// </summary>
    public string Digits(string container)
    {
        string digits = "";
        foreach (Transform child in Object(container).transform)
        {
            string sprite = child.GetComponent<SpriteRenderer>().sprite.name;
            digits += sprite.Substring(sprite.Length - 2, 1);
        }
        return digits;
    }

    public int Count(string line)
    {
        return Output.FindAll(l => l == line).Count;
    }
}
