/*
 * Checks WorldQueryManager's lookups, each of which finds a container by name and wraps its
 * children as game objects, with filters that differ by kind. Child builds a named, tagged object
 * with a SpriteRenderer under a parent, so each test lays out its own scene tree. The checks cover
 * inactive children, a child that shares the container's name, nested containers marked by tag,
 * unknown tags and containers at the scene root. A missing container gives empty results and a log
 * line.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Assets.Logic.Enums;
using Assets.Logic.GameObjects;
using Assets.Logic.Utility;

public class WorldQueryManagerTests
{
    /// <summary>
    /// Untagged is the default tag, so only enemies, decor and the nested containers need one.
    /// </summary>
    private static GameObject Child(GameObject parent, string name, string tag = "Untagged")
    {
        GameObject child = new GameObject(name);
        child.tag = tag;
        child.AddComponent<SpriteRenderer>();
        child.transform.parent = parent.transform;
        return child;
    }

    [Fact]
    public void ContainersAreReadByNameWithTheirFilters()
    {
        // The GameRun is built only for its effect, since its result is not kept.
        new GameRun();
        WorldQueryManager wqm = WorldQueryManager.SingleInstance;
        GameObject root = new GameObject("QueryRoot");

        // direct children, inactive ones included
        GameObject divers = Child(root, "Divers");
        Child(divers, "Diver0");
        Child(divers, "Diver1").SetActive(false);
        // The inactive Diver1 is still counted, giving 2.
        Assert.Equal(2, wqm.GetDiverObjectsList("Divers").Count);
        GameObject ladders = Child(root, "Ladders");
        Child(ladders, "Ladder0");
        Assert.Single(wqm.GetLadderObjects("Ladders"));
        GameObject sharkParts = Child(root, "SharkParts");
        Child(sharkParts, "Fin");
        Child(sharkParts, "Tail");
        Assert.Equal(2, wqm.GetSharkPartObjects("SharkParts").Count);

        // a child bearing the container's name is no level text; the text starts transparent
        GameObject levelText = Child(root, "LevelText");
        Child(levelText, "LevelText");
        Child(levelText, "Level1");
        List<LevelTextObject> texts = wqm.GetLevelAnnounceObjects("LevelText");
        Assert.Single(texts);
        // The one text object kept is Level1, with alpha 0.
        Assert.Equal(0, texts[0].color.a);

        // barriers: every descendant but those tagged container, in any case
        GameObject barriers = Child(root, "Barriers", "Container");
        GameObject group = Child(barriers, "Group", "CONTAINER");
        Child(group, "Barrier0");
        group.SetActive(false);
        // The group tagged CONTAINER is left out but its child still counts, even though the group
        // is inactive, so the one result is Barrier0.
        Assert.Single(wqm.GetBarrierTransformsList("Barriers"));

        // enemies: only known tags, and only under an active parent
        GameObject enemies = Child(root, "Enemies", "container");
        Child(enemies, "Shark", "EnemySlow");
        Child(enemies, "Rock", "Rock");
        // Hidden0 has a known enemy tag but its parent is inactive, and Rock has no enemy tag, so
        // only Shark is kept.
        Child(Child(enemies, "Hidden", "container"), "Hidden0", "EnemyFast").transform.parent.gameObject.SetActive(false);
        List<EnemyObject> enemyList = wqm.GetEnemyObjectsList("Enemies");
        Assert.Single(enemyList);
        // The EnemySlow tag maps to slowtough.
        Assert.Equal(EnemyType.slowtough, enemyList[0].eType);

        GameObject decor = Child(root, "Decor", "container");
        Child(decor, "Weed", "DecorPlant2");
        Child(decor, "Bubble", "Bubble");
        List<DecorativeObject> decorList = wqm.GetDecorativeObjectsList("Decor");
        Assert.Equal(DecorationType.Plant2, decorList[0].eType);
        // Results follow child order: DecorPlant2 gives Plant2 and Bubble gives RisingBubble.
        Assert.Equal(DecorationType.RisingBubble, decorList[1].eType);

        GameObject shots = Child(root, "EnemyShots");
        Child(shots, "Shot0");
        // An untagged shot gets the normal enemy projectile type.
        Assert.Equal(ProjectileType.EnemyProjectileNormal, wqm.GetEnemyProjectileObjectsList("EnemyShots")[0].eType);
    }

    [Fact]
    public void ContainersAtTheSceneRootAreReadToo()
    {
        new GameRun();
        WorldQueryManager wqm = WorldQueryManager.SingleInstance;
        // Each container here has no parent and sits at the scene root.
        Child(new GameObject("RootEnemies"), "Shark", "EnemyNormal");
        Child(new GameObject("RootDecor"), "Weed", "DecorPlant1");
        Child(new GameObject("RootTreasure"), "Gold", "GoldPile");
        Child(new GameObject("RootSpawners"), "Spawner", "EnemySpawnerFast");
        Assert.Single(wqm.GetEnemyObjectsList("RootEnemies"));
        Assert.Single(wqm.GetDecorativeObjectsList("RootDecor"));
        Assert.Single(wqm.GetCollectibleObjectsList("RootTreasure"));
        Assert.Single(wqm.GetEnemySpawnerObjectsList("RootSpawners"));
    }

    [Fact]
    public void AMissingContainerGivesAnEmptyList()
    {
        GameRun run = new GameRun();
        WorldQueryManager wqm = WorldQueryManager.SingleInstance;
        Assert.Empty(wqm.GetDiverObjectsList("Nowhere"));
        Assert.Empty(wqm.GetGameObjectsList("Nowhere"));
        Assert.Empty(wqm.GetEnemyObjectsList("Nowhere"));
        // A missing player or cursor gives a wrapper whose object reference is null, not a null
        // wrapper.
        Assert.Null(wqm.GetPlayerObject("Nowhere").gameObject);
        Assert.Null(wqm.GetTitleCursorObject("Nowhere").transform);
        Assert.Contains("log GetGameObjectsList could not find container named Nowhere", run.Output);

        // without the explosion container the hit container is not looked for
        new GameObject("HitParticles");
        Assert.Empty(wqm.GetParticleObjectsList("Nowhere", "HitParticles"));
        // HitParticles exists, yet the result is empty and no line mentions Hit Particles, so the
        // lookup stopped at the missing explosion container.
        Assert.DoesNotContain(run.Output, line => line.Contains("Hit Particles"));
    }
}
