/*
 * Ladder states: inactive, descend, wait, ascend, or ascend without a diver.
 */
namespace Assets.Logic.Enums
{
    public enum LadderStateType : int
    {
        Inactive = 0,
        Descend = 1,
        Waiting = 2,
        Ascend = 3,
        AscendWithoutDiver = 4
    }

}
