/*
 * Holds terrain permutations, each an array of 13 tiles, which is the count of lookups
 * TerrainLookup builds. Unset slots hold the shared defaultTile, which Changed compares against.
 * Contains checks every permutation for a tile.
 */
using UnityEngine;
using System.Collections.Generic;

namespace SpriteTile{
[System.Serializable]
public class TerrainGroup{
	public List<TileInfo[]> tileNumbers;
	public static TileInfo defaultTile = new TileInfo(0, -10);
	public bool active;
	public bool oldActive;

	public TerrainGroup(){
		tileNumbers = new List<TileInfo[]>();
		tileNumbers.Add(new TileInfo[13]);
		for(int i = 0; i < tileNumbers[0].Length; i++){
			tileNumbers[0][i] = defaultTile;
		}
		active = false;
		oldActive = false;
	}

	public TerrainGroup(List<TileInfo[]> tileNumbersList, bool active){
		tileNumbers = new List<TileInfo[]>();
		for(int i = 0; i < tileNumbersList.Count; i++){
			// At the first array whose length is not 13 it logs and returns, keeping the arrays
			// already added and leaving active and oldActive false.
			if(tileNumbersList[i].Length != 13){
				Debug.LogError("TerrainGroup: tileNumbers array length must be 13");
				return;
			}
			tileNumbers.Add(tileNumbersList[i]);
		}
		this.active = active;
		oldActive = active;
	}
	
	public bool Changed(){
		if(tileNumbers == null){
			return false;
		}
		for(int i = 0; i < tileNumbers.Count; i++){
			for(int j = 0; j < tileNumbers[i].Length; j++){
				if(tileNumbers[i][j] != defaultTile){
					return true;
				}
			}
		}
		return false;
	}
	
	public bool Contains(TileInfo tInfo){
		if(tileNumbers == null){
			return false;
		}
		for(int i = 0; i < tileNumbers.Count; i++){
			if(System.Array.IndexOf(tileNumbers[i], tInfo ) != -1){
				return true;
			}	
		}
		return false;
	}
}
}
