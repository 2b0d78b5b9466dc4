/*
 * Enemy states; the values have gaps, since 2 and 3 are unused and Inactive is -1.
 */
namespace Assets.Logic.Enums
{
    public enum EnemyStateType : int
    {
        Inactive = -1,
        Death = 0,
        EnterPlayfield = 1,
        Spawning = 4,
        MoveNorth = 5,
        MoveEast = 6,
        MoveSouth = 7,
        MoveWest = 8,
        HitFX = 9,
        PauseToPassThruWall = 10
    }

}
