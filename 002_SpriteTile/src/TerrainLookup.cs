/*
 * Describes neighbour patterns for terrain tiles: each lookup pairs offsets that must hold tiles
 * of a terrain group with offsets that break the pattern. FillsContain needs every fill offset to
 * land on a group tile, while EmptiesContain reports whether any empty offset does. Positions off
 * the map read as tile (-1, -1), which counts only if the group holds that pair, so cells at the
 * map border usually fail the fill test.
 */
using UnityEngine;

namespace SpriteTile{
public class TerrainLookup{
	public Int2[] fills;
	public Int2[] empties;

	public TerrainLookup(Int2[] fills, Int2[] empties){
		this.fills = fills;
		this.empties = empties;
	}

	/// <summary>
	/// Returns at the first fill that misses, so an empty fills array returns true.
	/// </summary>
	public bool FillsContain(Int2 p, MapData map, TerrainGroup tGroup){
		for(int i = 0; i < fills.Length; i++){
			if(!tGroup.Contains(CheckTile(p + fills[i], map))){
				return false;
			}
		}
		return true;
	}
	
	public bool EmptiesContain(Int2 p, MapData map, TerrainGroup tGroup){
		for(int i = 0; i < empties.Length; i++){
			if(tGroup.Contains(CheckTile(p + empties[i], map))){
				return true;
			}
		}
		return false;
	}
	
	static TileInfo CheckTile(Int2 p, MapData map){
		if(p.x < 0 || p.y < 0 || p.x >= map.mapSize.x || p.y >= map.mapSize.y){
			return new TileInfo(-1, -1);
		}
		return map.GetTile(p);
	}

	//Ordering is important with the three corners for each permutation
	public static TerrainLookup[] InitializeTerrainLookups(){
		TerrainLookup[] terrainLookups = new TerrainLookup[13];
		// Entries 0 to 3 fill two sides and the diagonal between them and leave the two opposite
		// sides open. Entries 4 to 7 fill all four named sides and leave one diagonal open.
		// Entries 8 to 11 fill three sides and their two diagonals and leave one side open. Entry
		// 12 fills all eight neighbours and has no empties, so EmptiesContain always returns false
		// for it.
		terrainLookups[0] = new TerrainLookup(new Int2[]{Int2.right, Int2.down, Int2.downRight}, new Int2[]{Int2.left, Int2.up});
		terrainLookups[1] = new TerrainLookup(new Int2[]{Int2.left, Int2.down, Int2.downLeft}, new Int2[]{Int2.right, Int2.up});
		terrainLookups[2] = new TerrainLookup(new Int2[]{Int2.right, Int2.up, Int2.upRight}, new Int2[]{Int2.left, Int2.down});
		terrainLookups[3] = new TerrainLookup(new Int2[]{Int2.left, Int2.up, Int2.upLeft}, new Int2[]{Int2.right, Int2.down});
		terrainLookups[4] = new TerrainLookup(new Int2[]{Int2.left, Int2.right, Int2.up, Int2.down}, new Int2[]{Int2.downRight});
		terrainLookups[5] = new TerrainLookup(new Int2[]{Int2.left, Int2.right, Int2.up, Int2.down}, new Int2[]{Int2.downLeft});
		terrainLookups[6] = new TerrainLookup(new Int2[]{Int2.left, Int2.right, Int2.up, Int2.down}, new Int2[]{Int2.upRight});
		terrainLookups[7] = new TerrainLookup(new Int2[]{Int2.left, Int2.right, Int2.up, Int2.down}, new Int2[]{Int2.upLeft});
		terrainLookups[8] = new TerrainLookup(new Int2[]{Int2.left, Int2.right, Int2.down, Int2.downLeft, Int2.downRight}, new Int2[]{Int2.up});
		terrainLookups[9] = new TerrainLookup(new Int2[]{Int2.right, Int2.up, Int2.down, Int2.upRight, Int2.downRight}, new Int2[]{Int2.left});
		terrainLookups[10] = new TerrainLookup(new Int2[]{Int2.left, Int2.right, Int2.up, Int2.upLeft, Int2.upRight}, new Int2[]{Int2.down});
		terrainLookups[11] = new TerrainLookup(new Int2[]{Int2.left, Int2.up, Int2.down, Int2.upLeft, Int2.downLeft}, new Int2[]{Int2.right});
		terrainLookups[12] = new TerrainLookup(new Int2[]{Int2.left, Int2.right, Int2.up, Int2.down, Int2.upLeft, Int2.upRight, Int2.downLeft, Int2.downRight}, new Int2[]{});
		return terrainLookups;
	}
}
}
