namespace SpriteTile{
/// <summary>
/// A cell position in a map; y grows upward, as in the world.
/// </summary>
[System.Serializable]
public struct Int2{
	public int x;
	public int y;

	public static readonly Int2 up = new Int2(0, 1);
	public static readonly Int2 down = new Int2(0, -1);
	public static readonly Int2 left = new Int2(-1, 0);
	public static readonly Int2 right = new Int2(1, 0);
	public static readonly Int2 upLeft = new Int2(-1, 1);
	public static readonly Int2 upRight = new Int2(1, 1);
	public static readonly Int2 downLeft = new Int2(-1, -1);
	public static readonly Int2 downRight = new Int2(1, -1);

	public Int2(int x, int y){
		this.x = x;
		this.y = y;
	}

	public static Int2 operator +(Int2 a, Int2 b){
		return new Int2(a.x + b.x, a.y + b.y);
	}
}
}
