/*
 * Two arrow states: Inactive is -1, below Active at 0.
 */
namespace Assets.Logic.Enums
{
    public enum ArrowStateType : int
    {
        Inactive = -1,
        Active = 0
    }

}
