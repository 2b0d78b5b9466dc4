/*
 * Two particle states: Inactive at 0 and Moving at 1.
 */
namespace Assets.Logic.Enums
{
    public enum ParticleStateType : int
    {
        Inactive = 0,
        Moving = 1
    }

}
