/*
 * Spawner kinds; Undefined is -1 and the three real kinds run 0 to 2.
 */
namespace Assets.Logic.Enums
{
    public enum EnemySpawnerType : int
    {
        Undefined = -1,
        normal = 0,
        slowtough = 1,
        fastweak = 2
    }
}
