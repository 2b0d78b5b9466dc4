/*
 * Names each sound cue by number. The two music tunes come first (0 to 1), then the title screen
 * effects (2 to 3), then the gameplay effects (4 to 20). The values run from 0 to 20 with no gaps,
 * 21 values in all.
 */
namespace Assets.Logic.InSceneSingletons
{
    public enum SoundType : int
    {
        Tune_Title = 0,
        Tune_Gameplay = 1,

        Title_CursorMove = 2,
        Title_OptionSelect = 3,

        Gameplay_PlayerShoot = 4,
        Gameplay_PlayerLostLife = 5,
        Gameplay_EnemyHitByMagic = 6,
        Gameplay_EnemyDies = 7,
        Gameplay_PlayerCollectsTreasure = 8,
        Gameplay_PlayerCollectsKey = 9,
        Gameplay_SpawnerHitByMagic = 10,
        Gameplay_WallHitByMagic = 11,
        Gameplay_SpawnerDestroyed = 12,
        Gameplay_LevelCompleted = 13,
        Gameplay_KeyAppears = 14,
        Gameplay_TimerCountdownToGuardian = 15,
        Gameplay_CantGoDoorLocked = 16,
        Gameplay_GuardianAppears = 17,
        Gameplay_PlayerWon = 18,
        Gameplay_PlayerLost = 19,
        Gameplay_EarnedExtraLife = 20

    }
}
