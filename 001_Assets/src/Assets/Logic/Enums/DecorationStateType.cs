/*
 * Decoration states, from Inactive at 0 through forming, rising and fading.
 */
namespace Assets.Logic.Enums
{
    public enum DecorationStateType : int
    {
        Inactive = 0,
        WaitingToForm = 1,
        Forming = 2,
        Rising = 3,
        Fading = 4
    }

}
