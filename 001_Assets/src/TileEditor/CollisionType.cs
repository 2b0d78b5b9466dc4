namespace TileEditor
{
    /// <summary>
    /// Whether a tile blocks movement.
    /// </summary>
    public enum CollisionType
    {
        None = 0,
        Solid = 1
    }
}
