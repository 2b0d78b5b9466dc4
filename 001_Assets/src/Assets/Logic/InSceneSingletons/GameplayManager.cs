/*
 * Runs the per-frame gameplay loop as a lazily created singleton that links the other manager
 * singletons. Init must run before Reset or Update, because both use the fields it fills. Update
 * first checks the pause key, then dispatches on the current state. In Playing it updates each
 * manager, counts the HUD timer down, creates the guardian once the time runs out, and finishes
 * with collision checks. Leaving the level switches to ConvertTimeToPoints, which drains the
 * remaining time into score before the next level is set up, and the game is won once the level
 * index passes 14.
 */
using UnityEngine;

using Assets.Logic.Managers;
using Assets.Logic.Utility;
using Assets.Logic.Enums;

namespace Assets.Logic.InSceneSingletons
{
	public class GameplayManager
	{
		/// <summary>
		/// Created on first read of SingleInstance and never replaced.
		/// </summary>
		private static GameplayManager singleInstance;
		
		private PlayerManager					oPlayerManager;
		private CollectibleManager				oCollectibleManager;
		private EnemySpawnerManager				oEnemySpawnerManager;
		private EnemyManager					oEnemyManager;
		private ProjectileManager				oProjectileManager;
		private ParticleManager					oParticleManager;
		private DecorativeManager				oDecorManager;
		private LevelManager					oLevelManager;
		private HUDManager						oHUDManager;
		private AudioPlayer						oAudioPlayer;
		
		private Sprites							oSprites;
		private MapHelper						oMH;
		private CollisionManager				oCollisions;
		private Configuration					oConfig;
		
		/// <summary>
		/// Update only acts on Playing and ConvertTimeToPoints, so in LostGame or WonGame only the
		/// pause key is still handled.
		/// </summary>
		private GameplayStateType				eCurState;
		
		/// <summary>
		/// Seconds since the last pause toggle, used as a half-second debounce.
		/// </summary>
		private float PauseToggleTimer;
		private bool GamePaused;
		
		/// <summary>
		/// Fraction of one HUD time unit built up so far.
		/// </summary>
		float timerCounter;
		/// <summary>
		/// Cleared for every level in ResetCore, so at most one guardian appears per level.
		/// </summary>
		bool guardianHasAppeared;
		
		// ===========================================================
		public GameplayManager()
		{
			
		}
		
		// ===========================================================
		public GameplayStateType CurrentState
		{
			get
			{
				return eCurState;
			}
		}
		
		// ===========================================================
		public void Init()
		{
			// These only cache references; nothing here depends on a level being chosen yet.
			oPlayerManager = PlayerManager.SingleInstance;
			oCollectibleManager = CollectibleManager.SingleInstance;
			oEnemySpawnerManager = EnemySpawnerManager.SingleInstance;
			oEnemyManager = EnemyManager.SingleInstance;
			oMH = MapHelper.SingleInstance;
			oCollisions = CollisionManager.SingleInstance;
			oProjectileManager = ProjectileManager.SingleInstance;
			oLevelManager = LevelManager.SingleInstance;
			oDecorManager = DecorativeManager.SingleInstance;
			oHUDManager = HUDManager.SingleInstance;
			
			oConfig = Configuration.SingleInstance;
			oAudioPlayer = AudioPlayer.singleInstance;
			
			// LevelManager and MapHelper get no Init here; the level is set by
			// SetNewState(Playing) during Reset.
			oPlayerManager.Init();
			oCollectibleManager.Init();
			oEnemySpawnerManager.Init();
			oEnemyManager.Init();
			oCollisions.Init();
			oProjectileManager.Init();
			oDecorManager.Init();
			oHUDManager.Init();
		}
		
		// ===========================================================
		public void Reset()
		{
			// This must come first, because it resets LevelManager to the start level that the map
			// and ResetCore then read.
			SetNewState(GameplayStateType.Playing);
			
			oMH.Reset(oLevelManager.CurrentPlayLevel);
			
			ResetCore();
		}
		
		// ===========================================================
		public void Update()
		{
			// This runs before the paused check so P can still unpause, and the early return
			// freezes every deltaTime-driven counter below.
			HandlePauseToggle();
			
			if(GamePaused)
			{
				return;
			}
			
			switch(eCurState)
			{
			case GameplayStateType.Playing:
				GameplayStatePlaying();
				break;
			case GameplayStateType.ConvertTimeToPoints:
				GameplayStateConvertTimeToPoints();
				break;
			}
		}
		
		// ==============================================================
		// main gameplay logic
		private void GameplayStatePlaying()
		{
			// update everyone
			if(oPlayerManager != null)
			{
				oPlayerManager.Update();
				
				// Losing returns at once so nothing else updates that frame, while exiting lets
				// the rest of the frame run.
				if(oPlayerManager.LostAllLives)
				{
					SetNewState(GameplayStateType.LostGame);
					return;
				}
				else
				if(oPlayerManager.ExitedLevel)
				{
					// this will convert time remaining into points while
					// the player watches from outside the exit
					SetNewState(GameplayStateType.ConvertTimeToPoints);
				}
			}
			
			if(oEnemyManager != null)
			{
				oEnemyManager.Update();
			}
			if(oProjectileManager != null)
			{
				oProjectileManager.Update();
			}
			if(oCollectibleManager != null)
			{
				oCollectibleManager.Update();
			}
			if(oEnemySpawnerManager != null)
			{
				oEnemySpawnerManager.Update(oLevelManager.CurrentPlayLevel);
			}
			if(oDecorManager != null)
			{
				oDecorManager.Update();
			}
			
			if(oHUDManager != null)
			{
				// With TimerSpeed 2 at 60 frames per second, the counter reaches 1 after 30
				// frames, so time drops by one unit every half second. Setting it to 0 rather than
				// subtracting 1 drops any overshoot.
				timerCounter += oConfig.TimerSpeed * Time.deltaTime;
				if(timerCounter >= 1.0f)
				{
					timerCounter = 0.0f;
					oHUDManager.ReduceTimeRemaining(1);
				}
				
				oHUDManager.Update();
				
				// If CreateGuardian returns false, the flag stays clear and creation is tried
				// again the next frame.
				if(!guardianHasAppeared)
				{
					if(oHUDManager.TimeRemaining < 1)
					{
						if(oEnemyManager.CreateGuardian())
						{
							guardianHasAppeared = true;
						}
					}
				}
			}
			
			// ask the collision manager to do the rest
			oCollisions.CheckAll();
		}
		
		// ==============================================================
		private void GameplayStateConvertTimeToPoints()
		{
			// The state is set directly instead of through SetNewState, because
			// SetNewState(Playing) would reset LevelManager to the start level before
			// AdvanceToNextLevel increments it.
			if(oHUDManager.TimeRemaining < 1)
			{
				eCurState = GameplayStateType.Playing;
				
				AdvanceToNextLevel();
				
				return;
			}
			
			// Five units per frame, so 500 remaining drains in 100 frames.
			oHUDManager.ConvertTimeToPoints(5);
		}
		
		// ==============================================================
		private void HandlePauseToggle()
		{
			// This timer also runs while paused, so unpausing needs the same half-second wait.
			PauseToggleTimer += 1f * Time.deltaTime;
			
			if(PauseToggleTimer < 0.5f)
			{
				return;
			}
			
			if(Input.GetKeyDown(KeyCode.P))
			{
				if(GamePaused == true)
				{
					GamePaused = false;
					
					PauseToggleTimer = 0;
					
					oHUDManager.HidePauseIndicator();
				}
				else
				{
					GamePaused = true;
					
					PauseToggleTimer = 0;
					
					oHUDManager.ShowPauseIndicator();
				}
			}
		}
		
		// ===========================================================
		private void SetNewState(GameplayStateType eNewState)
		{
			// Only Playing has an effect here: it sends LevelManager back to its start level.
			switch(eNewState)
			{
			case GameplayStateType.Playing:
				// we played, so assume back on level 1
				oLevelManager.Reset();
				break;
			case GameplayStateType.WonGame:
				break;
			case GameplayStateType.LostGame:
				break;
			}
			
			// update state
			eCurState = eNewState;
		}
		
		// ============================================================
		private void AdvanceToNextLevel()
		{
			oLevelManager.IncrementPlayLevel();
			
			// Levels are zero-based, so a level above 14 means the one at index 14, the fifteenth
			// when starting from level 1, has just been cleared.
			if(oLevelManager.CurrentPlayLevel > 14)
			{
				SetNewState(GameplayStateType.WonGame);
				return;
			}
			
			ResetCore();
		}
		
		// ============================================================
		private void ResetCore()
		{
			// The map is reset first, because the spawner reset reads spawner tiles from it and
			// the collectible reset gets the same level.
			oMH.Reset(oLevelManager.CurrentPlayLevel);
			
			oPlayerManager.Reset();
			
			oCollectibleManager.Reset(oLevelManager.CurrentPlayLevel);
			
			oEnemySpawnerManager.Reset(oLevelManager.CurrentPlayLevel);
			
			oEnemyManager.Reset();
			
			oProjectileManager.Reset();
			
			oDecorManager.Reset();
			
			// level is zero based internally but displayed as one based to user
			oHUDManager.Reset(oLevelManager.CurrentPlayLevel+1);
			
			guardianHasAppeared = false;
		}

		// ===========================================================
		public static GameplayManager SingleInstance
		{
			// Built on the first access; later calls return the same object.
			get
			{
				if(singleInstance == null)
				{
					singleInstance = new GameplayManager();
				}
				
				return singleInstance;
			}
		}
	}
}
