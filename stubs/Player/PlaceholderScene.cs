// Stand-in for the game's Unity scene (scenes are not written here): the objects the game looks up
// by name, all under one root, which the host's dump walks, each with a blank placeholder sprite
// named after it or after its array index, and the scene's four components: Configuration,
// AudioPlayer with one silent clip per SoundType, Sprites and the game's start class.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Assets.Logic.InSceneSingletons;

/// <summary>
/// Builds the scene in one pass and returns its root. Configuration is added first because its
/// values size the reserve-life pool and each spawner pool, which gets the largest per-level count.
/// The game's start class is added last, once every named object and the Sprites arrays exist.
/// Objects made with false are bare containers with no sprite, so dumps list only their children.
/// </summary>
public static class PlaceholderScene
{
    /// <summary>
    /// Builds the scene and returns its root.
    /// </summary>
    public static GameObject Build()
    {
        GameObject root = new GameObject("Scene");
        Configuration config = root.AddComponent<Configuration>();

        // title
        Add(root, "menucursor");
        Add(root, "learn");
        Add(root, "credits");
        AddChildren(Add(root, "MessageScroller", false), "Message", 3);
        GameObject treasures = Add(root, "Treasures", false);
        foreach (string tag in new[] { "GoldPile", "Chalice", "Crown", "Necklace", "GoldPile", "Chalice", "Crown", "Necklace" })
        {
            Add(treasures, "Title" + tag, true, tag);
        }

        // HUD
        AddChildren(Add(root, "ScoreIndicator", false), "ScoreDigit", 6);
        AddChildren(Add(root, "TimeIndicator", false), "TimeDigit", 3);
        AddChildren(Add(root, "LevelIndicator", false), "LevelDigit", 2);
        AddChildren(Add(root, "ReserveLivesIndicator", false), "ReserveLife", config.playerTotalLives);
        Add(root, "pausedIndicator");

        // play: enough pooled objects of each kind for the map and the per-level counts
        Add(root, "Player");
        AddChildren(Add(root, "PlayerProjectiles", false), "PlayerProjectile", 3);
        GameObject enemies = Add(root, "EnemiesContainer", false);
        AddChildren(enemies, "EnemyNormal", 3, "EnemyNormal");
        AddChildren(enemies, "EnemySlow", 3, "EnemySlow");
        AddChildren(enemies, "EnemyFast", 3, "EnemyFast");
        AddChildren(enemies, "EnemyLevelGuardian", 1, "EnemyLevelGuardian");
        GameObject spawners = Add(root, "EnemySpawners", false);
        AddChildren(spawners, "EnemySpawnerNormal", config.EnemySpawnersNormalPerLevel.Max(), "EnemySpawnerNormal");
        AddChildren(spawners, "EnemySpawnerSlow", config.EnemySpawnersSlowPerLevel.Max(), "EnemySpawnerSlow");
        AddChildren(spawners, "EnemySpawnerFast", config.EnemySpawnersFastPerLevel.Max(), "EnemySpawnerFast");
        GameObject collectibles = Add(root, "Collectibles", false);
        foreach (string tag in new[] { "GoldPile", "Chalice", "Crown", "Necklace", "Key" })
        {
            AddChildren(collectibles, tag, 1, tag);
        }
        Add(root, "ExitArrow");

        AudioPlayer audio = root.AddComponent<AudioPlayer>();
        audio.SoundsList = new List<AudioClip>();
        foreach (SoundType sound in Enum.GetValues<SoundType>())
        {
            audio.SoundsList.Add(AudioClip.Create(sound.ToString(), 22050, 1, 44100, false));
        }

        Sprites sprites = root.AddComponent<Sprites>();
        sprites.ScoreDigits = SpriteArray("ScoreDigits", 10);
        sprites.ExitArrow = SpriteArray("ExitArrow", 3);
        sprites.Player = SpriteArray("Player", 3);
        sprites.PlayerDeath = SpriteArray("PlayerDeath", 1);
        sprites.PlayerMagicMissile = SpriteArray("PlayerMagicMissile", 2);
        sprites.EnemyNormal = SpriteArray("EnemyNormal", 2);
        sprites.EnemySlow = SpriteArray("EnemySlow", 2);
        sprites.EnemyFast = SpriteArray("EnemyFast", 2);
        sprites.EnemyLevelGuardian = SpriteArray("EnemyLevelGuardian", 2);
        sprites.EnemyDeath = SpriteArray("EnemyDeath", 1);
        sprites.EnemySpawner = SpriteArray("EnemySpawner", 16);

        root.AddComponent<GameManager>();
        return root;
    }

    private static GameObject Add(GameObject parent, string name, bool withSprite = true, string tag = "Untagged")
    {
        GameObject gameObject = new GameObject(name);
        gameObject.tag = tag;
        gameObject.transform.parent = parent.transform;
        if (withSprite)
        {
            gameObject.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        }
        return gameObject;
    }

    private static void AddChildren(GameObject parent, string name, int count, string tag = "Untagged")
    {
        for (int i = 0; i < count; i++)
        {
            Add(parent, name + i, true, tag);
        }
    }

    private static Sprite[] SpriteArray(string name, int count)
    {
        Sprite[] sprites = new Sprite[count];
        for (int i = 0; i < count; i++)
        {
            sprites[i] = new Sprite { name = name + "[" + i + "]" };
        }
        return sprites;
    }
}
