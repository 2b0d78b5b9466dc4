using UnityEngine;
using System;

namespace SpriteTile{
/// <summary>
/// Keeps the loaded level's layers and answers for their cells. A cell outside the map reads as
/// the empty tile (-1, -1).
/// </summary>
public static class Tile{
	static LayerData[] layers = new LayerData[0];
	static Vector2 layerPosition;

	/// <summary>
	/// Reads a level as SpriteFile.AddToData writes it: the layer count, then each LayerData.
	/// </summary>
	public static void LoadLevel(TextAsset level){
		byte[] bytes = level.bytes;
		int fIdx = 0;
		layers = new LayerData[SpriteFile.GetInt(bytes, ref fIdx)];
		for(int i = 0; i < layers.Length; i++){
			LayerData layer = new LayerData();
			layer.tileSize = new Vector2(SpriteFile.GetFloat(bytes, ref fIdx), SpriteFile.GetFloat(bytes, ref fIdx));
			layer.scrollPos = new Vector2(SpriteFile.GetInt(bytes, ref fIdx), SpriteFile.GetInt(bytes, ref fIdx));
			layer.previewSize = SpriteFile.GetInt(bytes, ref fIdx);
			layer.zPosition = SpriteFile.GetFloat(bytes, ref fIdx);
			layer.layerLock = Convert.ToBoolean(SpriteFile.GetInt(bytes, ref fIdx));
			layer.addBorder = SpriteFile.GetInt(bytes, ref fIdx);
			layer.mapData = SpriteFile.GetMapData(bytes, ref fIdx);
			layers[i] = layer;
		}
	}

	/// <summary>
	/// Where the layers are drawn in the world.
	/// </summary>
	public static void SetLayerPosition(Vector2 position){
		layerPosition = position;
	}

	public static TileInfo GetTile(Int2 p, int layer){
		MapData map = layers[layer].mapData;
		if(p.x < 0 || p.y < 0 || p.x >= map.mapSize.x || p.y >= map.mapSize.y){
			return new TileInfo(-1, -1);
		}
		return map.GetTile(p);
	}

	/// <summary>
	/// Writes the cell on layer 0.
	/// </summary>
	public static void SetTile(Int2 p, TileInfo info){
		MapData map = layers[0].mapData;
		int idx = p.x + p.y * map.mapSize.x;
		map.map[idx] = (short)info.tile;
		map.info[idx] = unchecked((ushort)info.set);
	}
}
}
