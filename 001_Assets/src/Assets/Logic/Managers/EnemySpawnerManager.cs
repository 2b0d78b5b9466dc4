using System.Collections.Generic;
using UnityEngine;

using Assets.Logic.InSceneSingletons;
using Assets.Logic.GameObjects;
using Assets.Logic.Enums;
using Assets.Logic.Utility;

namespace Assets.Logic.Managers
{
	/// <summary>
	/// Owns every spawner object found under "EnemySpawners" and drives each through Inactive,
	/// WaitingToSpawn, Spawning, HitFX and Death once per frame.
	/// </summary>
	public class EnemySpawnerManager
	{
		private static EnemySpawnerManager singleInstance;
		
		public List<EnemySpawnerObject> olEnemySpawners;

		private WorldQueryManager 		oWQM		= WorldQueryManager.SingleInstance;
		private Configuration			oConfig		= null;
		private Sprites					oSprites	= null;
		private EnemyManager			oEnemyManager = null;
		private MapHelper				oMap =			null;
		private HUDManager				oHUDManager =	null;
		private AudioPlayer				oAudioPlayer = null;
		/// <summary>
		/// Fixed pool of 32 candidate tiles, so a level with more than 32 spawner tiles overruns
		/// this array.
		/// </summary>
		private defEnemySpawnerLocation[]	aEnemySpawnerLocations;
		/// <summary>
		/// Count of filled entries in aEnemySpawnerLocations after the last build; the placement
		/// loop reads only this many.
		/// </summary>
		private int							EnemySpawnerLocationIndex;

		// ===============================================================
		public EnemySpawnerManager()
		{
		}
		
		// ===============================================================
		public List<EnemySpawnerObject> GetEnemySpawnersList()
		{
			return olEnemySpawners;
		}
		
		// ==============================================================
		public void DamageEnemySpawner(int index,int damage)
		{
			// Health can go below zero; only the <= 0 check below matters, so a big hit still
			// kills once.
			olEnemySpawners[index].health -= damage;
			
			// HitFX is entered even on the killing hit, and Death then replaces it at once in the
			// same call.
			SetNewState(olEnemySpawners[index], EnemySpawnerStateType.HitFX);
			
			if(olEnemySpawners[index].health <= 0)
			{
				oAudioPlayer.PlayHighPrioritySound(SoundType.Gameplay_SpawnerDestroyed,0f,1f);
				// A hit on a spawner already in Death still passes the health check and scores
				// again.
				oHUDManager.AddScore(2000);
				
				SetNewState(olEnemySpawners[index], EnemySpawnerStateType.Death);
			}
		}
		
		// ===============================================================
		public void Init()
		{
			oConfig = Configuration.SingleInstance;
			oSprites = Sprites.SingleInstance;
			oEnemyManager = EnemyManager.SingleInstance;
			oMap = MapHelper.SingleInstance;
			oHUDManager = HUDManager.SingleInstance;
			oAudioPlayer = AudioPlayer.singleInstance;
			
			// Every spawner starts hidden and Inactive so that only the ones placed by Reset show
			// up.
			olEnemySpawners = oWQM.GetEnemySpawnerObjectsList("EnemySpawners");
			
			for(int i = 0; i < olEnemySpawners.Count; ++i)
			{
				DeactivateEnemySpawner(olEnemySpawners[i]);
			}
			
			// The location pool is built once and reused across levels;
			// BuildListOfValidEnemySpawnerLocations clears it each time.
			if(aEnemySpawnerLocations == null)
			{
				aEnemySpawnerLocations = new defEnemySpawnerLocation[32];
				
				for(int i = 0; i < aEnemySpawnerLocations.Length; ++i)
				{
					aEnemySpawnerLocations[i] = new defEnemySpawnerLocation();
				}
			}
		}
		
		private void BuildListOfValidEnemySpawnerLocations(int curLevel)
		{
			// Always scans from row 0, so curLevel does not pick the rows; the map is expected to
			// hold only the current level after MapHelper.Reset.
			int startRow = 0;
			int endRow = startRow + oConfig.TileRowsPerLevel;
			
			EnemySpawnerLocationIndex = 0;
			
			for(int i = 0; i < aEnemySpawnerLocations.Length; ++i)
			{
				aEnemySpawnerLocations[i].eType = EnemySpawnerType.Undefined;
				aEnemySpawnerLocations[i].isAvailable = false;
			}
			
			for(int tileRow = startRow; tileRow < endRow; ++tileRow)
			{
				for(int tileCol = 0; tileCol < oConfig.TileColsPerLevel; ++tileCol)
				{
					// ask the map what type of spawner, if any, appears at this location
					EnemySpawnerType eType = oMap.GetEnemySpawnerTypeFromTileID(tileCol,tileRow);
					
					if(eType != EnemySpawnerType.Undefined)
					{
						// record the enemy spawner type
						aEnemySpawnerLocations[EnemySpawnerLocationIndex].eType = eType;
						
						// translate the tile col and row into true pixel position
						aEnemySpawnerLocations[EnemySpawnerLocationIndex].v2Position.x = tileCol * 12 + 2;
						aEnemySpawnerLocations[EnemySpawnerLocationIndex].v2Position.y = tileRow * 10 + 2;
						
						// flag the location as available
						aEnemySpawnerLocations[EnemySpawnerLocationIndex].isAvailable = true;
						
						EnemySpawnerLocationIndex++;
					}
				}
			}
		}
		
		/// <summary>
		/// Places up to the configured number of each spawner type on random free matching tiles,
		/// and gives each a staggered start delay.
		/// </summary>
		private void PlaceEnemySpawners(int curLevel)
		{
			// The per-level spawn delay also seeds the stagger, e.g. delay 9 gives start counts 9,
			// 6, 3, then wraps to 9.
			int spawnDelay = oConfig.EnemySpawnDelayPerLevel[curLevel];
			int startCycleCount = spawnDelay;
			// Integer division, so a delay below 3 gives a step of 0 and every spawner gets the
			// same start count.
			int startCycleCountStep = startCycleCount / 3;
			int[] NumOfEnemySpawnersByType = new int[3];			
			NumOfEnemySpawnersByType[(int)EnemySpawnerType.normal] = oConfig.EnemySpawnersNormalPerLevel[curLevel];
			NumOfEnemySpawnersByType[(int)EnemySpawnerType.slowtough] = oConfig.EnemySpawnersSlowPerLevel[curLevel];
			NumOfEnemySpawnersByType[(int)EnemySpawnerType.fastweak] = oConfig.EnemySpawnersFastPerLevel[curLevel];
			int TotalEnemySpawnersToPlace =	NumOfEnemySpawnersByType[(int)EnemySpawnerType.normal] +
											NumOfEnemySpawnersByType[(int)EnemySpawnerType.slowtough] + 
											NumOfEnemySpawnersByType[(int)EnemySpawnerType.fastweak];
			
			EnemySpawnerType eType;
			int indexOfInactiveSpawner = 0;
			// Caps the passes at 100 so a level with too few matching tiles or free spawner
			// objects still ends, leaving some unplaced.
			int LoopCatch = 0;
			bool loopAgain = true;
			
			while(loopAgain)
			{
				// loop through all enemy spawn locations and place them in the level
				for(int i = 0; i < EnemySpawnerLocationIndex; ++i)
				{
					// break out of the loop as soon as all enemy spawners are placed
					if(TotalEnemySpawnersToPlace < 1)
					{
						break;
					}
					
					if(!aEnemySpawnerLocations[i].isAvailable)
					{
						continue;
					}
					
					// figure out the type of spawner for this location
					eType = aEnemySpawnerLocations[i].eType;
					
					// only place spawners if they are valid
					if(NumOfEnemySpawnersByType[(int)eType] < 1)
					{
						continue;
					}
					else
					{
						// only do this every about 10 tries
						// basically this randomizes where spawning will appear in the level
						if(Random.Range(1,100) <= 90)
						{
							continue;
						}
							
						indexOfInactiveSpawner = GetIndexOfInactiveEnemySpawner(eType);
						
						// this will only return positive values if the state is Inactive
						// which means they are zero health
						if(indexOfInactiveSpawner < 0)
						{
							continue;
						}
						
						// A free object of the matching type must exist in the scene; if none is
						// left, this tile is skipped for the whole pass.
						olEnemySpawners[indexOfInactiveSpawner].v2Position = aEnemySpawnerLocations[i].v2Position;
							
						// set the transform based on the location
						UpdatePositionByPixels(olEnemySpawners[indexOfInactiveSpawner].transform,olEnemySpawners[indexOfInactiveSpawner].v2Position);

						// always the same size
						olEnemySpawners[indexOfInactiveSpawner].v2Size.x = 9;
						olEnemySpawners[indexOfInactiveSpawner].v2Size.y = 8;
						
						olEnemySpawners[indexOfInactiveSpawner].health = 7;
						
						// SetNewState clears animCycleCount, so the stagger value has to be
						// written after it.
						SetNewState(olEnemySpawners[indexOfInactiveSpawner], EnemySpawnerStateType.WaitingToSpawn);
						
						// space out the times between when they start to spawn
						olEnemySpawners[indexOfInactiveSpawner].animCycleCount = startCycleCount;
						
						startCycleCount -= startCycleCountStep;
						if(startCycleCount < 1)
						{
							startCycleCount = spawnDelay;
						}

						// let the Unity engine know we are ok with this happening
						olEnemySpawners[indexOfInactiveSpawner].gameObject.SetActive(true);
						
						// now that this location is filled, set it to taken
						aEnemySpawnerLocations[i].isAvailable = false;
						
						NumOfEnemySpawnersByType[(int)eType]--;
						TotalEnemySpawnersToPlace--;
					}
				}
				
				LoopCatch++;
				
				if(TotalEnemySpawnersToPlace < 1)
				{
					loopAgain = false;
				}
				
				if(LoopCatch >= 100)
				{
					loopAgain = false;
				}
			}
		}
		
		// ===============================================================
		public void Reset(int curLevel)
		{
			// All spawners go back to Inactive first, because placement only reuses objects in the
			// Inactive state.
			for(int i = 0; i < olEnemySpawners.Count; ++i)
			{
				DeactivateEnemySpawner(olEnemySpawners[i]);
			}
			
			BuildListOfValidEnemySpawnerLocations(curLevel);
			
			PlaceEnemySpawners(curLevel);
		}
		
		// ===============================================================
		public void Update(int CurLevel)
		{
			for(int i = 0; i < olEnemySpawners.Count; ++i)
			{
				switch(olEnemySpawners[i].eState)
				{
				case EnemySpawnerStateType.WaitingToSpawn:
					StateEnemySpawnerWaiting(olEnemySpawners[i],CurLevel);
					break;
				case EnemySpawnerStateType.Spawning:
					StateEnemySpawnerSpawning(olEnemySpawners[i]);
					break;
				case EnemySpawnerStateType.HitFX:
					StateEnemySpawnerDamaged(olEnemySpawners[i]);
					break;
				case EnemySpawnerStateType.Death:
					StateEnemySpawnerDeath(olEnemySpawners[i]);
					break;
				}
			}
		}
		
		// ===============================================================
		private int GetIndexOfInactiveEnemySpawner(EnemySpawnerType eType)
		{
			int index = -1;
			
			for(int i = 0; i < olEnemySpawners.Count; ++i)
			{
				if(olEnemySpawners[i].eState == EnemySpawnerStateType.Inactive
				   && 
				   olEnemySpawners[i].eType == eType)
				{
					index = i;
					break;
				}
			}
			
			return index;
		}
		
		// ===============================================================
		private void DeactivateEnemySpawner(EnemySpawnerObject oEnemySpawner)
		{
			oEnemySpawner.eState = EnemySpawnerStateType.Inactive;
			
			oEnemySpawner.gameObject.SetActive(false);
		}
		
		// ===============================================================
		private void SetNewState(EnemySpawnerObject oEnemySpawner,EnemySpawnerStateType eNewState)
		{
			switch(eNewState)
			{
			case EnemySpawnerStateType.WaitingToSpawn:
				// parameters don't matter
				oEnemySpawner.frame = 0f;
				oEnemySpawner.animCycleCount = 0;
				break;
			case EnemySpawnerStateType.Spawning:
				// parameters don't matter
				oEnemySpawner.frame = 0f;
				oEnemySpawner.animCycleCount = 0;
				break;
			case EnemySpawnerStateType.HitFX:
				oEnemySpawner.stateTimer = 0f;
				oEnemySpawner.renderer.sprite = oSprites.EnemySpawner[12];
				// if we are going into hit fx, then store the state we just came from
				if(oEnemySpawner.eState != EnemySpawnerStateType.HitFX)
				{
					oEnemySpawner.eLastState = oEnemySpawner.eState;
				}
				break;
			case EnemySpawnerStateType.Death:
				oEnemySpawner.frame = 0f;
				// set the visual image to the last one, which is the
				// cracked shell they are left with after honory kill
				oEnemySpawner.renderer.sprite = oSprites.EnemySpawner[12];
				break;
			}
			
			oEnemySpawner.eState = eNewState;
		}
		
		// ==============================================================
		private void StateEnemySpawnerWaiting(EnemySpawnerObject oEnemySpawner,int CurLevel)
		{
			// Waiting animates at a quarter of the spawning speed; the check at 3.99 keeps
			// (int)frame in 0..3 for the sprite index.
			oEnemySpawner.frame += (oConfig.EnemySpawnerAnimationSpeed/4) * Time.deltaTime;
			if(oEnemySpawner.frame >= 3.99f)
			{
				oEnemySpawner.frame = 0f;
				oEnemySpawner.animCycleCount++;
			}
			
			// always update the visuals based on current frame
			UpdateEnemySpawnerImage(oEnemySpawner);
			
			// Cycles are counted from the stagger value set at placement, so a higher start count
			// reaches the delay sooner.
			if(oEnemySpawner.animCycleCount >= oConfig.EnemySpawnDelayPerLevel[CurLevel])
			{
				SetNewState(oEnemySpawner,EnemySpawnerStateType.Spawning);
			}
		}
		
		// ==============================================================
		private void StateEnemySpawnerSpawning(EnemySpawnerObject oEnemySpawner)
		{
			oEnemySpawner.frame += oConfig.EnemySpawnerAnimationSpeed * Time.deltaTime;
			if(oEnemySpawner.frame >= 3.99f)
			{
				oEnemySpawner.frame = 0f;
				oEnemySpawner.animCycleCount++;
			}
			
			UpdateEnemySpawnerImage(oEnemySpawner);
			
			// Four full animation cycles of spawning come before an enemy is created.
			if(oEnemySpawner.animCycleCount >= 4)
			{
				// spawn the appropriate enemy
				HandleSpawning(oEnemySpawner);
				
				// If CreateEnemy fails, HandleSpawning returns early, but this line still restarts
				// the wait, so that spawn is lost.
				SetNewState(oEnemySpawner,EnemySpawnerStateType.WaitingToSpawn);
			}
		}
		
		// ==============================================================
		private void StateEnemySpawnerDamaged(EnemySpawnerObject oEnemySpawner)
		{
			oEnemySpawner.frame += oConfig.EnemySpawnerAnimationSpeed * Time.deltaTime;
			
			// accumulate timed delay
			oEnemySpawner.stateTimer += 15f * Time.deltaTime;
			
			if(oEnemySpawner.stateTimer < 1f)
			{
				return;
			}
			
			// return to the last state
			oEnemySpawner.eState = oEnemySpawner.eLastState;
		}
		
		// ==============================================================
		private void StateEnemySpawnerDeath(EnemySpawnerObject oEnemySpawner)
		{
			// Plays sprites 12 to 15 at 10 frames per second, then hides the spawner.
			oEnemySpawner.frame += 10f * Time.deltaTime;
			
			if(oEnemySpawner.frame >= 4f)
			{
				// now deactivate
				DeactivateEnemySpawner(oEnemySpawner);
				
				return;
			}
			
			oEnemySpawner.renderer.sprite = oSprites.EnemySpawner[12 + (int)oEnemySpawner.frame];
		}
		
		// ==============================================================
		private void UpdateEnemySpawnerImage(EnemySpawnerObject oEnemySpawner)
		{
			// Each spawner type owns four sprites in a row, so type 2 frame 3 gives sprite 11; 12
			// onward are the damage and death frames.
			oEnemySpawner.renderer.sprite = oSprites.EnemySpawner[(int)oEnemySpawner.eType * 4 + (int)oEnemySpawner.frame];
		}
		
		// ==============================================================
		// 2015 update - because pixel graphics are zoomed, we need to round off transforms
		// to nearest whole pixel to avoid pixel smudging
		private void UpdatePositionByPixels(Transform oTransform,Vector2 v2Position)
		{
			Vector2 v2 = v2Position;
			
			v2.x = (int)(v2.x);
			v2.y = (int)(v2.y);
			
			oTransform.position = v2;
		}
		
		// ==============================================================
		private void HandleSpawning(EnemySpawnerObject oEnemySpawner)
		{
			Vector2 v2Pos;
			EnemyType eType = EnemyType.normal;
			
			switch(oEnemySpawner.eType)
			{
			case EnemySpawnerType.normal:
				eType = EnemyType.normal;
				break;
			case EnemySpawnerType.slowtough:
				eType = EnemyType.slowtough;
				break;
			case EnemySpawnerType.fastweak:
				eType = EnemyType.fastweak;
				break;
			}

			// start the enemy slightly below their spawner location so that they can climb up into it
			v2Pos.x = oEnemySpawner.v2Position.x + 0;
			v2Pos.y = oEnemySpawner.v2Position.y + 1;

			if(!oEnemyManager.CreateEnemy(eType,v2Pos))
			{
				return;
			}
			
			SetNewState(oEnemySpawner,EnemySpawnerStateType.WaitingToSpawn);
		}

		// ===========================================================
		public static EnemySpawnerManager SingleInstance
		{
			get
			{
				if(singleInstance == null)
				{
					singleInstance = new EnemySpawnerManager();
				}
				
				return singleInstance;
			}
		}
	}
}
