/*
 * Shark part states numbered 0 to 2: inactive, exploding, then fading away.
 */
namespace Assets.Logic.Enums
{
    public enum SharkpartStateType :int
    {
        Inactive = 0,
        Explode = 1,
        FadeAway = 2
    }
}
