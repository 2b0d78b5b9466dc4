using UnityEngine;

namespace SpriteTile{
/// <summary>
/// One layer of a level: its tile size, scroll position, editor settings and cells.
/// </summary>
[System.Serializable]
public class LayerData{
	public Vector2 tileSize;
	public Vector2 scrollPos;
	public int previewSize;
	public float zPosition;
	public bool layerLock;
	public int addBorder;
	public MapData mapData;
}
}
