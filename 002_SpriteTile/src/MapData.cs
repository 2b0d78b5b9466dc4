namespace SpriteTile{
/// <summary>
/// One layer's cells in row order from y = 0, index x + y * width. map holds each cell's tile
/// number and info its set (stored unsigned, so the empty tile's set -1 reads back from 65535);
/// orderData and triggerData are carried through reading and writing.
/// </summary>
[System.Serializable]
public class MapData{
	public Int2 mapSize;
	public short[] map;
	public ushort[] info;
	public short[] orderData;
	public byte[] triggerData;

	/// <summary>
	/// With fillEmpty every cell starts as the empty tile; without it the cells are left for a
	/// reader to fill.
	/// </summary>
	public MapData(Int2 mapSize, bool fillEmpty){
		this.mapSize = mapSize;
		int cells = mapSize.x * mapSize.y;
		map = new short[cells];
		info = new ushort[cells];
		orderData = new short[cells];
		triggerData = new byte[cells];
		for(int i = 0; fillEmpty && i < cells; i++){
			map[i] = -1;
			info[i] = unchecked((ushort)-1);
		}
	}

	public TileInfo GetTile(Int2 p){
		int idx = p.x + p.y * mapSize.x;
		return new TileInfo(unchecked((short)info[idx]), map[idx]);
	}
}
}
