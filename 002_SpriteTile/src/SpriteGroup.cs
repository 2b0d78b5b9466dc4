using UnityEngine;
using System.Collections.Generic;

namespace SpriteTile{
/// <summary>
/// A group of tiles placed together: the tiles it uses, their layout and their size.
/// </summary>
[System.Serializable]
public class SpriteGroup{
	public List<TileInfo> tileNumbers;
	public MapData mapData;
	public Vector2 tileSize;
}
}
