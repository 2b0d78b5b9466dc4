/*
 * Kinds of collectible; Undefined is -1 and the real kinds run 0 to 4.
 */
namespace Assets.Logic.Enums
{
    public enum CollectibleType : int
    {
        Undefined = -1,
        GoldPile = 0,
        Chalice = 1,
        Crown = 2,
        Necklace = 3,
        Key = 4
    }
}
