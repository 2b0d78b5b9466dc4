/*
 * Plays the game end to end through GameRun: each test builds a fresh run, holds keys for set
 * numbers of 1/60 s frames, then checks positions, HUD digits, which scene objects are active and
 * how often each sound line was reported. Many tests first clear the spawners or zero an enemy
 * speed in Config before StartGame, so that only the enemies the test creates move. Expected
 * positions follow the map described above, with x = 14 + (column - 1) * 12 on the entrance row;
 * for example column 3 gives 38, where the gold pile is looked up.
 */
using InControl;
using UnityEngine;
using Xunit;
using Assets.Logic.Enums;
using Assets.Logic.InSceneSingletons;
using Assets.Logic.Managers;
using Assets.Logic.Utility;

// The level map: the player starts at (14, 63) in an alcove open only to the east, on the row that
// holds the gold (column 3), the key (column 10) and the exit (column 21, x 254). Tiles are 12 by
// 10 pixels; walking takes two frames a tile.
public class GameplayTests
{
    /// <summary>
    /// The player's world position when a level begins, in column 1 of row y 63.
    /// </summary>
    private static readonly Vector2 Start = new Vector2(14, 63);
    /// <summary>
    /// Column 21 by the formula above: 14 + 20 * 12 = 254.
    /// </summary>
    private static readonly Vector2 Exit = new Vector2(254, 63);

    [Fact]
    public void NewGameStartsLevelOneAtTheEntranceWithTheHudReset()
    {
        GameRun run = new GameRun();
        // Four lives in all means one in play and three in reserve, so ReserveLife0 to
        // ReserveLife2 should all be shown.
        run.Config.playerTotalLives = 4;
        run.StartGame();
        // One more frame with no keys before the level's state is read.
        run.Frames(1);

        Assert.Contains("sound Tune_Gameplay", run.Output);
        Assert.Equal(Start, run.Position("Player"));
        // The exit stays shut until the key is taken, so its cell is not walkable yet.
        Assert.False(MapHelper.SingleInstance.CanMoveTo(Exit));
        // Digits takes one character per child sprite: six for the score, three for the timer
        // counting down from 999, two for the level.
        Assert.Equal("000000", run.Digits("ScoreIndicator"));
        Assert.Equal("999", run.Digits("TimeIndicator"));
        Assert.Equal("01", run.Digits("LevelIndicator"));
        // three reserve lives show on all three indicators
        Assert.True(run.Object("ReserveLife2").activeSelf);
        Assert.False(run.Object("pausedIndicator").activeSelf);
    }

    [Fact]
    public void FloorLetsThePlayerPassAndWallsStopHim()
    {
        // Up, down and left all face walls of the alcove, so the player must still stand at Start
        // afterwards.
        GameRun run = new GameRun();
        run.StartGame();
        run.Frames(5, KeyCode.W);
        run.Frames(5, KeyCode.S);
        run.Frames(5, KeyCode.LeftArrow);
        Assert.Equal(Start, run.Position("Player"));

        // Two frames of D make one tile east, 14 to 26, and the idle frames let the step finish;
        // DownArrow then goes one tile down, 63 to 53.
        run.Frames(2, KeyCode.D);
        run.Frames(5);
        run.Frames(2, KeyCode.DownArrow);
        run.Frames(5);
        Assert.Equal(new Vector2(26, 53), run.Position("Player"));
        run.Frames(5, KeyCode.S);
        Assert.Equal(new Vector2(26, 53), run.Position("Player"));
        // a pad's d-pad pushed up takes him back up
        InputDevice pad = new InputDevice { DPadY = 1 };
        InputManager.AttachDevice(pad);
        run.Frames(2);
        InputManager.DetachDevice(pad);
        run.Frames(5);
        Assert.Equal(new Vector2(26, 63), run.Position("Player"));
        // a cell off the map reads as the empty tile, which is no floor
        Assert.False(MapHelper.SingleInstance.CanMoveTo(new Vector2(14, 135)));
    }

    [Fact]
    public void ShotsFlyTheLastWayMovedBurstOnWallsAndWaitForTheCooldown()
    {
        GameRun run = new GameRun();
        run.StartGame();
        // The idle frame in between makes the second X a fresh press for GetKeyDown, so only the
        // shot cooldown can keep it from firing.
        run.Frames(1, KeyCode.X);
        run.Frames(1);
        run.Frames(1, KeyCode.X);
        Assert.Equal(1, run.Count("sound Gameplay_PlayerShoot"));
        Assert.Equal(63, run.Position("PlayerProjectile0").y);
        Assert.True(run.Position("PlayerProjectile0").x > Start.x);

        // east along the row to the locked exit, where it bursts and is freed
        run.Frames(40);
        Assert.Equal(1, run.Count("sound Gameplay_WallHitByMagic"));
        Assert.False(run.Object("PlayerProjectile0").activeSelf);

        // Moving east then south to (26, 53) makes south the last direction, and Space fires as X
        // does.
        run.Frames(2, KeyCode.D);
        run.Frames(5);
        run.Frames(2, KeyCode.S);
        run.Frames(5);
        run.Frames(1, KeyCode.Space);
        run.Frames(1);
        Assert.Equal(2, run.Count("sound Gameplay_PlayerShoot"));
        Assert.Equal(26, run.Position("PlayerProjectile0").x);
        Assert.True(run.Position("PlayerProjectile0").y < 53);
        run.Frames(10);
        Assert.Equal(2, run.Count("sound Gameplay_WallHitByMagic"));

        // a long frame that cuts a burst short leaves no stretch on the next shot from the pool
        run.Frames(30);
        run.Frames(1, KeyCode.X);
        for (int i = 0; i < 20 && run.Object("PlayerProjectile0").transform.localScale.x == 1; i++)
        {
            run.Frames(1);
        }
        // A quarter-second frame ends the burst while it is still stretched.
        EngineLoop.Step(0.25f, new KeyCode[0]);
        Assert.False(run.Object("PlayerProjectile0").activeSelf);
        run.Frames(30);
        // The fourth shot reuses PlayerProjectile0 from the pool and must start at scale 1.
        run.Frames(1, KeyCode.X);
        Assert.Equal(4, run.Count("sound Gameplay_PlayerShoot"));
        Assert.Equal(1, run.Object("PlayerProjectile0").transform.localScale.x);
    }

    [Fact]
    public void TreasureScoresItsValueAndTheKeyOpensTheExitUnderTheArrow()
    {
        GameRun run = new GameRun();
        run.StartGame();
        MapHelper map = MapHelper.SingleInstance;
        // The collectible map is keyed by cell and holds the transform's instance ID; 0 there
        // means the cell is empty.
        int goldID = run.Object("GoldPile0").transform.GetInstanceID();
        Assert.Equal(goldID, map.CollectibleMapGetCollectibleTransformID(new Vector2(38, 63)));
        Assert.True(map.IsExitDoor(Exit));
        Assert.False(run.Object("ExitArrow").activeSelf);

        // Twenty frames of D walk the row past the gold in column 3 and the key in column 10.
        run.Frames(20, KeyCode.D);
        run.Frames(30);
        Assert.Equal(1, run.Count("sound Gameplay_PlayerCollectsTreasure"));
        Assert.Equal("000100", run.Digits("ScoreIndicator"));
        Assert.False(run.Object("GoldPile0").activeSelf);
        Assert.Equal(0, map.CollectibleMapGetCollectibleTransformID(new Vector2(38, 63)));
        // Collecting an item a second time scores nothing.
        Assert.Equal(0, CollectibleManager.SingleInstance.PlayerCollectsItem(goldID));

        Assert.Equal(1, run.Count("sound Gameplay_PlayerCollectsKey"));
        Assert.True(map.CanMoveTo(Exit));
        Assert.True(map.IsExitDoor(Exit));
        Assert.True(run.Object("ExitArrow").activeSelf);
        Assert.Equal(new Vector2(250, 62), run.Position("ExitArrow"));
        // Ten frames later the arrow should have moved past its first sprite.
        run.Frames(10);
        Assert.NotEqual("ExitArrow[0]", run.Sprite("ExitArrow"));
    }

    [Fact]
    public void LeavingTurnsTimeIntoPointsAndPassingLevelFifteenWins()
    {
        GameRun run = new GameRun();
        run.StartGame();
        // Thirty-eight frames are 19 tiles: 14 + 19 * 12 = 242, one tile short of the exit, with
        // the gold and key picked up on the way.
        run.Frames(38, KeyCode.D);
        run.Frames(5);
        Assert.Equal(new Vector2(242, 63), run.Position("Player"));
        while (GameplayManager.SingleInstance.CurrentState != GameplayStateType.ConvertTimeToPoints)
        {
            run.Frames(1, KeyCode.D);
        }
        // Read when the conversion begins, so the expected score is 100 for the gold plus ten
        // points per second left.
        int timeLeft = HUDManager.SingleInstance.TimeRemaining;
        run.Frames(300);
        Assert.Equal("02", run.Digits("LevelIndicator"));
        Assert.Equal((100 + timeLeft * 10).ToString("000000"), run.Digits("ScoreIndicator"));
        Assert.Equal(Start, run.Position("Player"));
        // Level two brings back the key and shuts the exit again.
        Assert.True(run.Object("Key0").activeSelf);
        Assert.False(run.Object("ExitArrow").activeSelf);
        Assert.False(MapHelper.SingleInstance.CanMoveTo(Exit));

        run = new GameRun();
        run.Config.LevelToStartAt = 15;
        run.StartGame();
        // Fifty-six frames of D reach the exit from Start; finishing level fifteen should play the
        // win sound and go back to the title, whose tune is then counted a second time.
        run.Frames(56, KeyCode.D);
        run.Frames(300);
        Assert.Equal(1, run.Count("sound Gameplay_PlayerWon"));
        Assert.Equal(2, run.Count("sound Tune_Title"));
        Assert.True(run.Object("MessageScroller").activeSelf);
    }

    [Fact]
    public void SpawnersReleaseEnemiesThatRoam()
    {
        GameRun run = new GameRun();
        run.StartGame();
        run.Frames(200);
        Transform enemy = null;
        // The last active child of EnemiesContainer is taken as the enemy to watch.
        foreach (Transform child in run.Object("EnemiesContainer").transform)
        {
            if (child.gameObject.activeSelf)
            {
                enemy = child;
            }
        }
        Assert.NotNull(enemy);
        Vector2 before = enemy.position;
        run.Frames(30);
        Assert.NotEqual(before, (Vector2)enemy.position);
    }

    [Fact]
    public void ShotsKillEnemiesOnceTheirSpawnFlashIsOver()
    {
        GameRun run = new GameRun();
        run.WithoutSpawners();
        run.Config.EnemyNormalSpeed = Vector2.zero;
        run.StartGame();
        // Column 5, four tiles east of Start, standing still because its speed is zero.
        EnemyManager.SingleInstance.CreateEnemy(EnemyType.normal, new Vector2(62, 63));
        run.Frames(1, KeyCode.X);
        // The first shot lands during the spawn flash, so it plays the hit sound but leaves the
        // enemy alive.
        run.Frames(10);
        Assert.Equal(1, run.Count("sound Gameplay_EnemyHitByMagic"));
        Assert.True(run.Object("EnemyNormal0").activeSelf);

        run.Frames(50);
        run.Frames(1, KeyCode.X);
        run.Frames(20);
        Assert.Equal(1, run.Count("sound Gameplay_EnemyDies"));
        Assert.False(run.Object("EnemyNormal0").activeSelf);
        // Fifty points for the kill; nothing else has scored yet.
        Assert.Equal("000050", run.Digits("ScoreIndicator"));
    }

    [Fact]
    public void SevenShotsDestroyASpawnerWhoseWreckDoesNotHurt()
    {
        GameRun run = new GameRun();
        run.Config.EnemySpawnerAnimationSpeed = 0.01f;
        run.StartGame();
        // to column 20, under the fast spawner at its top
        run.Frames(38, KeyCode.D);
        run.Frames(5);
        run.Frames(1, KeyCode.W);
        run.Frames(5);
        // Six shots up at the fast spawner must not destroy it.
        for (int shot = 0; shot < 6; shot++)
        {
            run.Frames(1, KeyCode.X);
            run.Frames(20);
        }
        Assert.Equal(0, run.Count("sound Gameplay_SpawnerDestroyed"));
        Assert.True(run.Object("EnemySpawnerFast0").activeSelf);

        // the seventh shot, then straight into the wreck while it crumbles
        run.Frames(1, KeyCode.X);
        run.Frames(10, KeyCode.W);
        Assert.Equal(1, run.Count("sound Gameplay_SpawnerDestroyed"));
        Assert.Equal(new Vector2(242, 113), run.Position("Player"));
        run.Frames(60);
        Assert.Equal(0, run.Count("sound Gameplay_PlayerLostLife"));
        Assert.False(run.Object("EnemySpawnerFast0").activeSelf);
        // The 100 for the gold passed on the way leaves 2000 for the spawner.
        Assert.Equal("002100", run.Digits("ScoreIndicator"));
    }

    [Fact]
    public void SlowAndFastEnemiesKeepStraightAndTurnTheirOwnWayAtWalls()
    {
        // from the alcove the only way is east, to the locked exit
        foreach (EnemyType type in new[] { EnemyType.slowtough, EnemyType.fastweak })
        {
            GameRun run = new GameRun();
            run.WithoutSpawners();
            run.StartGame();
            EnemyManager.SingleInstance.CreateEnemy(type, Start);
            string name = type == EnemyType.slowtough ? "EnemySlow0" : "EnemyFast0";
            // Every frame until it reaches x 242 the enemy must stay on row 63.
            while (run.Position(name).x < 242)
            {
                run.Frames(1);
                Assert.Equal(Start.y, run.Position(name).y);
            }
            run.Frames(60);
            // slow ones turn left, north; fast ones right, south
            Assert.Equal(type == EnemyType.slowtough, run.Position(name).y > Start.y);
        }
    }

    [Fact]
    public void AnEnemyBornWhereOnlyTheLastOnesWayIsOpenStillSetsOff()
    {
        GameRun run = new GameRun();
        run.WithoutSpawners();
        run.StartGame();
        // the alcove is open only to the east, the way the first one took
        EnemyManager.SingleInstance.CreateEnemy(EnemyType.normal, Start);
        EnemyManager.SingleInstance.CreateEnemy(EnemyType.normal, Start);
        run.Frames(10);
        Assert.True(run.Position("EnemyNormal1").x > Start.x);
    }

    [Fact]
    public void TouchingAnEnemyCostsALifeAndTheLastEndsTheGame()
    {
        GameRun run = new GameRun();
        run.WithoutSpawners();
        run.Config.EnemyNormalSpeed = Vector2.zero;
        // With no spawn flash the stationary enemies can take a life at once.
        run.Config.spawnDuration = 0;
        run.StartGame();
        run.Frames(1);

        // half a pixel beside the player's box is no contact; edges touching above it is
        EnemyManager.SingleInstance.CreateEnemy(EnemyType.normal, new Vector2(23.5f, 63));
        run.Frames(30);
        Assert.Equal(0, run.Count("sound Gameplay_PlayerLostLife"));
        // Nine pixels above Start, so the edges touch.
        EnemyManager.SingleInstance.CreateEnemy(EnemyType.normal, new Vector2(14, 72));
        run.Frames(1);
        Assert.Equal(1, run.Count("sound Gameplay_PlayerLostLife"));

        // five turns of the death animation, then the player is back at the entrance
        run.Frames(70);
        Assert.Equal(Start, run.Position("Player"));
        Assert.True(run.Object("ReserveLife0").activeSelf);
        Assert.False(run.Object("ReserveLife1").activeSelf);

        // The enemy above Start stays there and catches the player after each respawn, until all
        // three lives are gone and the game returns to the title.
        run.Frames(200);
        Assert.Equal(3, run.Count("sound Gameplay_PlayerLostLife"));
        Assert.Equal(1, run.Count("sound Gameplay_PlayerLost"));
        Assert.Equal(2, run.Count("sound Tune_Title"));
    }

    [Fact]
    public void TheTimerCountsDownWithWarningsAndZeroBringsTheGuardian()
    {
        GameRun run = new GameRun();
        run.WithoutSpawners();
        // Counts the timer faster so that it reaches zero within a short run.
        run.Config.TimerSpeed = 60;
        run.StartGame();
        run.Frames(100);
        Assert.Equal("915", run.Digits("TimeIndicator"));
        Assert.False(run.Object("EnemyLevelGuardian0").activeSelf);

        run.Frames(915);
        Assert.Equal("000", run.Digits("TimeIndicator"));
        // Five warning sounds are expected before zero, then the guardian appears.
        Assert.Equal(5, run.Count("sound Gameplay_TimerCountdownToGuardian"));
        Assert.Equal(1, run.Count("sound Gameplay_GuardianAppears"));
        Assert.True(run.Object("EnemyLevelGuardian0").activeSelf);
    }

    [Fact]
    public void PauseFreezesPlayAndShowsTheIndicatorUntilPressedAgain()
    {
        GameRun run = new GameRun();
        run.StartGame();
        run.Frames(31);
        Assert.False(run.Object("pausedIndicator").activeSelf);
        // P is pressed only after 31 frames of play have passed.
        run.Frames(1, KeyCode.P);
        Assert.True(run.Object("pausedIndicator").activeSelf);
        string time = run.Digits("TimeIndicator");
        // While paused, holding D must neither move the player nor change the timer.
        run.Frames(60, KeyCode.D);
        Assert.Equal(Start, run.Position("Player"));
        Assert.Equal(time, run.Digits("TimeIndicator"));

        // D was held in the frame before, so this P counts as a fresh press and resumes play.
        run.Frames(1, KeyCode.P);
        Assert.False(run.Object("pausedIndicator").activeSelf);
        run.Frames(5, KeyCode.D);
        Assert.True(run.Position("Player").x > Start.x);
    }
}
