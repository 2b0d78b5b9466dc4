/*
 * Decoration kinds: two plants, two bubble kinds and a water surface.
 */
namespace Assets.Logic.Enums
{
    public enum DecorationType : int
    {
        Plant1 = 0,
        Plant2 = 1,
        RisingBubble = 2,
        ShrinkingBubble = 3,
        WaterSurface = 4
    }
}
