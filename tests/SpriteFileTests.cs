/*
 * Checks SpriteFile's binary format. Values are written with the AddToData overloads into a byte
 * list and read back in the same order with the Get readers, which all advance one shared ref
 * index. Group, random and terrain blocks each start with an int and a seven-letter tag that their
 * loader checks, and LoadGroupSets reads an older layout for versions below 3. Each check that the
 * index ends at data.Length shows a reader used up exactly the bytes its writer produced.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Xunit;
using SpriteTile;

public class SpriteFileTests
{
    /// <summary>
    /// Puts the tile number in map and the set in info at cell 0 of a 1 by 1 layer.
    /// </summary>
    private static MapData OneTileMap(TileInfo tile)
    {
        MapData map = new MapData(new Int2(1, 1), true);
        map.map[0] = (short)tile.tile;
        map.info[0] = (ushort)tile.set;
        return map;
    }

    [Fact]
    public void WhatAddToDataWritesReadsBack()
    {
        List<byte> bytes = new List<byte>();
        // GetString reads it back with an explicit length of 7, so a tag carries no length prefix.
        SpriteFile.AddToData(bytes, "lvldata");
        SpriteFile.AddToData(bytes, -7);
        SpriteFile.AddToData(bytes, 2.5f);
        SpriteFile.AddToData(bytes, true);
        SpriteFile.AddToData(bytes, new Color32(1, 2, 3, 4));
        // A list is written as its count and then its items, read back below as 2, 5, 6.
        SpriteFile.AddToData(bytes, new List<int> { 5, 6 });
        // An array of bookmarks is written as a count of 1, then two floats for scrollPos, an int
        // for zoom and a bool for defined.
        SpriteFile.AddToData(bytes, new[] { new Bookmark { scrollPos = new Vector2(1.5f, 2), zoom = 3, defined = true } });
        // a type it has no form for writes nothing
        SpriteFile.AddToData(bytes, 3L);
        // a 3 by 2 layer with a tile at (0, 0) and order and trigger data at (2, 1)
        MapData map = new MapData(new Int2(3, 2), true);
        map.map[0] = 4;
        map.info[0] = 1;
        // Index 5 is x + y * width, here 2 + 1 * 3, the cell (2, 1).
        map.orderData[5] = -2;
        map.triggerData[5] = 9;
        // scrollPos 5.7 comes back as 5. previewSize reads as 2 and zPosition as 1.5, and the two
        // ints read after them are both 1 here, from layerLock and addBorder.
        SpriteFile.AddToData(bytes, new LayerData { tileSize = new Vector2(12, 10), scrollPos = new Vector2(5.7f, -3), previewSize = 2, zPosition = 1.5f, layerLock = true, addBorder = 1, mapData = map });

        byte[] data = bytes.ToArray();
        int i = 0;
        Assert.Equal("lvldata", SpriteFile.GetString(data, ref i, 7));
        Assert.Equal(-7, SpriteFile.GetInt(data, ref i));
        Assert.Equal(2.5f, SpriteFile.GetFloat(data, ref i));
        Assert.True(SpriteFile.GetBool(data, ref i));
        Color32 color = SpriteFile.GetColor32(data, ref i);
        Assert.Equal(new byte[] { 1, 2, 3, 4 }, new[] { color.r, color.g, color.b, color.a });
        Assert.Equal(new[] { 2, 5, 6 }, new[] { SpriteFile.GetInt(data, ref i), SpriteFile.GetInt(data, ref i), SpriteFile.GetInt(data, ref i) });
        Assert.Equal(1, SpriteFile.GetInt(data, ref i));
        Assert.Equal(new[] { 1.5f, 2 }, new[] { SpriteFile.GetFloat(data, ref i), SpriteFile.GetFloat(data, ref i) });
        Assert.Equal(3, SpriteFile.GetInt(data, ref i));
        Assert.True(SpriteFile.GetBool(data, ref i));

        // the layer: tile size, scroll position cut to whole numbers, settings, then the map
        Assert.Equal(new[] { 12f, 10f }, new[] { SpriteFile.GetFloat(data, ref i), SpriteFile.GetFloat(data, ref i) });
        Assert.Equal(new[] { 5, -3, 2 }, new[] { SpriteFile.GetInt(data, ref i), SpriteFile.GetInt(data, ref i), SpriteFile.GetInt(data, ref i) });
        Assert.Equal(1.5f, SpriteFile.GetFloat(data, ref i));
        Assert.Equal(new[] { 1, 1 }, new[] { SpriteFile.GetInt(data, ref i), SpriteFile.GetInt(data, ref i) });
        int mapStart = i;
        MapData back = SpriteFile.GetMapData(data, ref i);
        Assert.Equal(data.Length, i);
        // map 4 and info 1 come back as TileInfo(1, 4), with the set first.
        Assert.Equal(new TileInfo(1, 4), back.GetTile(new Int2(0, 0)));
        // A cell that was never set reads as (-1, -1).
        Assert.Equal(new TileInfo(-1, -1), back.GetTile(new Int2(1, 0)));
        Assert.Equal(-2, back.orderData[5]);
        Assert.Equal(9, back.triggerData[5]);

        // the editor's reader fills rows from the top down
        i = mapStart;
        // Row 1 of 2 becomes row 0, so the trigger at index 5, cell (2, 1), lands at index 2, cell
        // (2, 0).
        MapData flipped = SpriteFile.GetMapDataEditor(data, ref i);
        Assert.Equal(new TileInfo(1, 4), flipped.GetTile(new Int2(0, 1)));
        Assert.Equal(9, flipped.triggerData[2]);
    }

    [Fact]
    public void GroupRandomAndTerrainBlocksLoadBehindTheirTags()
    {
        SpriteGroup group = new SpriteGroup { tileNumbers = new List<TileInfo> { new TileInfo(0, 3) }, mapData = OneTileMap(new TileInfo(0, 3)), tileSize = new Vector2(12, 10) };
        List<byte> bytes = new List<byte>();
        // Each block here is written as the int 1 followed by its tag.
        SpriteFile.AddToData(bytes, 1);
        SpriteFile.AddToData(bytes, "grpdata");
        SpriteFile.AddToData(bytes, new SpriteGroupData { spriteGroups = new List<SpriteGroup> { group } });
        byte[] data = bytes.ToArray();
        int i = 0;
        List<List<MapData>> sets = SpriteFile.LoadGroupSets(data, ref i, 3);
        Assert.Equal(data.Length, i);
        Assert.Equal(new TileInfo(0, 3), sets[0][0].GetTile(new Int2(0, 0)));

        // before version 3 a width-by-height block of 4 bytes a cell stood where the tile size is
        bytes.RemoveRange(bytes.Count - 8, 8);
        SpriteFile.AddToData(bytes, 2);
        SpriteFile.AddToData(bytes, 1);
        SpriteFile.AddToData(bytes, 0);
        SpriteFile.AddToData(bytes, 0);
        data = bytes.ToArray();
        i = 0;
        Assert.Equal(new TileInfo(0, 3), SpriteFile.LoadGroupSets(data, ref i, 2)[0][0].GetTile(new Int2(0, 0)));
        Assert.Equal(data.Length, i);

        bytes.Clear();
        SpriteFile.AddToData(bytes, 1);
        SpriteFile.AddToData(bytes, "rnddata");
        // The empty tile stays in the random group as an ordinary entry.
        SpriteFile.AddToData(bytes, new RandomGroupData(new List<List<TileInfo>> { new List<TileInfo> { new TileInfo(2, 5), new TileInfo(-1, -1) } }));
        TerrainGroup terrain = new TerrainGroup();
        // Slot 4 of the first permutation.
        terrain.tileNumbers[0][4] = new TileInfo(0, 7);
        terrain.active = true;
        SpriteFile.AddToData(bytes, 1);
        SpriteFile.AddToData(bytes, "terdata");
        SpriteFile.AddToData(bytes, new TerrainGroupData(new List<TerrainGroup> { terrain }));
        data = bytes.ToArray();
        i = 0;
        List<TileInfo> randomGroup = SpriteFile.LoadRandomGroups(data, ref i)[0].randomGroups[0];
        Assert.Equal(new[] { new TileInfo(2, 5), new TileInfo(-1, -1) }, randomGroup);
        TerrainGroup loaded = SpriteFile.LoadTerrainGroups(data, ref i)[0].terrainGroups[0];
        Assert.Equal(data.Length, i);
        Assert.True(loaded.active);
        Assert.Equal(new TileInfo(0, 7), loaded.tileNumbers[0][4]);

        // a block whose tag is missing reads as null
        i = 0;
        // At index 0 the block is tagged rnddata, so the terrain loader finds no terdata tag;
        // likewise the group loader finds no grpdata.
        Assert.Null(SpriteFile.LoadTerrainGroups(data, ref i));
        i = 0;
        Assert.Null(SpriteFile.LoadGroupSets(data, ref i, 3));
    }

    [Fact]
    public void TagsStringsAndAttributesAreRead()
    {
        List<byte> bytes = new List<byte>();
        SpriteFile.AddToData(bytes, "terdata");
        SpriteFile.AddToData(bytes, 40);
        // GetString without a length reads an int byte count and then UTF-16 bytes, 8 of them for
        // "Cave".
        byte[] name = Encoding.Unicode.GetBytes("Cave");
        SpriteFile.AddToData(bytes, name.Length);
        bytes.AddRange(name);
        byte[] data = bytes.ToArray();
        int tIdx = 0, fIdx = 0;
        // GetTag returns the tag, stores the int after it in fIdx and moves tIdx past both, so the
        // string is read next.
        Assert.Equal("terdata", SpriteFile.GetTag(data, ref tIdx, ref fIdx));
        Assert.Equal(40, fIdx);
        Assert.Equal("Cave", SpriteFile.GetString(data, ref tIdx));
        Assert.Equal(data.Length, tIdx);

        string match = null;
        // The attribute name matches in any case, and the quoted value keeps its space.
        Assert.True(SpriteFile.MatchTag("<level Name = \"Cave 2\" />", "name", ref match));
        Assert.Equal("Cave 2", match);
        Assert.False(SpriteFile.MatchTag("<level />", "name", ref match));
        // A failed match sets match to the empty string.
        Assert.Equal("", match);
    }
}
