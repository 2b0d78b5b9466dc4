/*
 * Wraps a list of terrain groups with a selected index that starts at 0; the passed list is stored
 * by reference.
 */
using UnityEngine;
using System.Collections.Generic;

namespace SpriteTile{
[System.Serializable]
public class TerrainGroupData{
	public List<TerrainGroup> terrainGroups;
	public int selectedGroup;

	public TerrainGroupData(){
		terrainGroups = new List<TerrainGroup>();
		selectedGroup = 0;
	}

	public TerrainGroupData(List<TerrainGroup> terrainGroups){
		this.terrainGroups = terrainGroups;
		selectedGroup = 0;
	}
}
}
