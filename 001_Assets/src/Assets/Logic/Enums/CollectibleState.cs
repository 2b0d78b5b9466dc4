/*
 * Collectible lifecycle: Inactive at -1, then waiting to be collected, then collected.
 */
namespace Assets.Logic.Enums
{
    public enum CollectibleState : int
    {
        Inactive = -1,
        WaitingToBeCollected = 0,
        Collected = 1
    }

}
