namespace SpriteTile{
/// <summary>
/// A tile by its set and its number in that set; (-1, -1) is the empty tile. Two TileInfos are
/// equal when both numbers are.
/// </summary>
[System.Serializable]
public struct TileInfo{
	public int set;
	public int tile;

	public TileInfo(int set, int tile){
		this.set = set;
		this.tile = tile;
	}

	public static bool operator ==(TileInfo a, TileInfo b){
		return a.set == b.set && a.tile == b.tile;
	}

	public static bool operator !=(TileInfo a, TileInfo b){
		return !(a == b);
	}

	public override bool Equals(object obj){
		return obj is TileInfo && this == (TileInfo)obj;
	}

	public override int GetHashCode(){
		return set * 65536 + tile;
	}
}
}
