/*
 * Two particle kinds: Explosion at 0 and Hit at 1.
 */
namespace Assets.Logic.Enums
{
    public enum ParticleType : int
    {
        Explosion = 0,
        Hit = 1
    }

}
