/*
 * Player states: Inactive at -1, spawning, idle, four move directions, dying and dead.
 */
namespace Assets.Logic.Enums
{
    public enum PlayerStateType : int
    {
        Inactive = -1,
        Spawning = 0,
        Idle = 1,
        MovingNorth = 2,
        MovingEast = 3,
        MovingSouth = 4,
        MovingWest = 5,
        Dying = 6,
        Dead = 7
    }
}
