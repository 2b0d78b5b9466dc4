/*
 * Projectile kinds: the player's projectile and the normal enemy projectile.
 */
namespace Assets.Logic.Enums
{
    public enum ProjectileType : int
    {
        PlayerProjectile = 0,
        EnemyProjectileNormal = 1
    }
}
