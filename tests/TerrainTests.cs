/*
 * Checks the 13 TerrainLookup rules against a 3 by 3 layer around its centre. A rule's
 * FillsContain is true only when every fills offset holds a tile of the group, and EmptiesContain
 * becomes true once an empties offset holds one. Checks on TerrainGroup cover Changed, Contains
 * and the 13-slot length rule.
 */
using System.Collections.Generic;
using Xunit;
using SpriteTile;

public class TerrainTests
{
    private static readonly TileInfo Grass = new TileInfo(0, 1);

    /// <summary>
    /// Gives one active permutation in which all 13 slots hold tile, so any cell holding it belongs
    /// to the group.
    /// </summary>
    private static TerrainGroup GroupOf(TileInfo tile)
    {
        TileInfo[] permutation = new TileInfo[13];
        for (int i = 0; i < permutation.Length; i++)
        {
            permutation[i] = tile;
        }
        return new TerrainGroup(new List<TileInfo[]> { permutation }, true);
    }

    private static void Put(MapData map, Int2 p, TileInfo tile)
    {
        // Cells are stored row by row, at x + y * width.
        map.map[p.x + p.y * map.mapSize.x] = (short)tile.tile;
        map.info[p.x + p.y * map.mapSize.x] = (ushort)tile.set;
    }

    [Fact]
    public void EachRuleMatchesItsNeighbourhoodAndOffMapCellsAreOutside()
    {
        TerrainGroup grass = GroupOf(Grass);
        TerrainLookup[] rules = TerrainLookup.InitializeTerrainLookups();
        Assert.Equal(13, rules.Length);
        Int2 centre = new Int2(1, 1);
        foreach (TerrainLookup rule in rules)
        {
            MapData map = new MapData(new Int2(3, 3), true);
            Put(map, centre, Grass);
            foreach (Int2 fill in rule.fills)
            {
                Put(map, centre + fill, Grass);
            }
            Assert.True(rule.FillsContain(centre, map, grass));
            Assert.False(rule.EmptiesContain(centre, map, grass));
            foreach (Int2 empty in rule.empties)
            {
                Put(map, centre + empty, Grass);
                Assert.True(rule.EmptiesContain(centre, map, grass));
            }
            // A tile of the same set but another number breaks the match.
            Put(map, centre + rule.fills[0], new TileInfo(0, 2));
            Assert.False(rule.FillsContain(centre, map, grass));
        }

        // on a one-cell map every neighbour is off the map: outside the group, unless it holds
        // the empty tile
        MapData single = new MapData(new Int2(1, 1), true);
        Put(single, new Int2(0, 0), Grass);
        Assert.False(rules[12].FillsContain(new Int2(0, 0), single, grass));
        // Rule 0's empty neighbours lie off the map, count as outside the group and so hold no
        // group tile.
        Assert.False(rules[0].EmptiesContain(new Int2(0, 0), single, grass));
        Assert.True(rules[12].FillsContain(new Int2(0, 0), single, GroupOf(new TileInfo(-1, -1))));
    }

    [Fact]
    public void GroupsTellChangesAndMembersAndRefuseWrongLengths()
    {
        GameRun run = new GameRun();
        TerrainGroup group = new TerrainGroup();
        // A new group has one permutation of 13 slots, none of them set.
        Assert.False(group.Changed());
        Assert.False(group.Contains(Grass));
        group.tileNumbers[0][12] = new TileInfo(0, 1);
        Assert.True(group.Changed());
        Assert.True(group.Contains(Grass));
        Assert.False(group.Contains(new TileInfo(1, 1)));
        // A null tileNumbers gives false from both calls rather than an exception.
        group.tileNumbers = null;
        Assert.False(group.Changed());
        Assert.False(group.Contains(Grass));

        // Only the first array is kept: the length-12 array is refused, the one after it is
        // dropped too, and the group is inactive even though true was passed.
        TerrainGroup cut = new TerrainGroup(new List<TileInfo[]> { new TileInfo[13], new TileInfo[12], new TileInfo[13] }, true);
        Assert.Single(cut.tileNumbers);
        Assert.False(cut.active);
        Assert.Contains("error TerrainGroup: tileNumbers array length must be 13", run.Output);
    }
}
