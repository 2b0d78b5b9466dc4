/*
 * Projectile states numbered 0 to 2: inactive, moving, then impact.
 */
namespace Assets.Logic.Enums
{
    public enum ProjectileStateType : int
    {
        Inactive = 0,
        Moving = 1,
        Impact = 2
    }
}
