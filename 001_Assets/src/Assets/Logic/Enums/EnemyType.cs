/*
 * Enemy kinds numbered 0 to 3, with a level guardian as the last.
 */
namespace Assets.Logic.Enums
{
    public enum EnemyType : int
    {
        normal = 0,
        slowtough = 1,
        fastweak = 2,
        levelguardian = 3
    }
}
