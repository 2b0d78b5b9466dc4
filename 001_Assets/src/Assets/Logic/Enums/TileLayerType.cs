/*
 * Tile layer kinds: a visual layer at 0 and a markers layer at 1.
 */
namespace Assets.Logic.Enums
{
    public enum TileLayerType : int
    {
        Visual = 0,
        Markers = 1
    }
}
