/*
 * Enemy spawner states; Inactive is -1 and the others run 0 to 3.
 */
namespace Assets.Logic.Enums
{
    public enum EnemySpawnerStateType : int
    {
        Inactive = -1,
        WaitingToSpawn = 0,
        Spawning = 1,
        Death = 2,
        HitFX = 3
    }
}
