/*
 * Diver states: inactive, swimming or resting in each direction, avoiding danger, or inside the
 * player's sub.
 */
namespace Assets.Logic.Enums
{
    public enum DiverStateType : int
    {
        Inactive = 0,
        SwimAcrossLeft = 1,
        RestGoingLeft = 2,
        SwimAcrossRight = 3,
        RestGoingRight = 4,
        AvoidDangerGoLeft = 5,
        AvoidDangerGoRight = 6,
        InPlayerSub = 7
    }
}
