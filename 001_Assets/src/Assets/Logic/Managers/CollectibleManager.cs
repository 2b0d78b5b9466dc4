using System.Collections.Generic;
using UnityEngine;

using Assets.Logic.InSceneSingletons;
using Assets.Logic.GameObjects;
using Assets.Logic.Enums;
using Assets.Logic.Utility;

namespace Assets.Logic.Managers
{
	/// <summary>
	/// Owns every collectible object found under "Collectibles": places the key and the level's
	/// treasures on their marker tiles and hands each to the player who walks onto it.
	/// </summary>
	public class CollectibleManager
	{
		private static CollectibleManager singleInstance;
		
		public List<CollectibleObject> olCollectibles;

		private WorldQueryManager 		oWQM		= WorldQueryManager.SingleInstance;
		private Configuration			oConfig		= null;
		private MapHelper				oMap =			null;
		/// <summary>
		/// Fixed pool of 32 candidate tiles, so a level with more than 32 treasure and key tiles
		/// overruns this array.
		/// </summary>
		private defCollectibleLocation[]	aCollectibleLocations;
		/// <summary>
		/// Count of filled entries in aCollectibleLocations after the last build.
		/// </summary>
		private int							CollectibleLocationIndex;

		// ===============================================================
		public CollectibleManager()
		{
		}
		
		// ===============================================================
		/// <summary>
		/// Returns -1 for the key, the treasure's value for a treasure, and 0 when no collectible
		/// with this ID is waiting to be collected.
		/// </summary>
		public int PlayerCollectsItem(int TransformID)
		{
			for(int i = 0; i < olCollectibles.Count; ++i)
			{
				if(olCollectibles[i].TransformID == TransformID && olCollectibles[i].eState == CollectibleState.WaitingToBeCollected)
				{
					olCollectibles[i].eState = CollectibleState.Collected;
					olCollectibles[i].stateTimer = 0f;
					
					oMap.CollectibleMapRemoveTransformID(TransformID);
					
					if(olCollectibles[i].eType == CollectibleType.Key)
					{
						return -1;
					}
					
					return oConfig.TreasureValue[(int)olCollectibles[i].eType];
				}
			}
			
			return 0;
		}
		
		// ===============================================================
		public void Init()
		{
			oConfig = Configuration.SingleInstance;
			oMap = MapHelper.SingleInstance;
			
			// Every collectible starts hidden and Inactive so that only the ones placed by Reset
			// show up.
			olCollectibles = oWQM.GetCollectibleObjectsList("Collectibles");
			
			for(int i = 0; i < olCollectibles.Count; ++i)
			{
				DeactivateCollectible(olCollectibles[i]);
			}
			
			if(aCollectibleLocations == null)
			{
				aCollectibleLocations = new defCollectibleLocation[32];
			}
		}
		
		private void BuildListOfValidCollectibleLocations()
		{
			CollectibleLocationIndex = 0;
			
			for(int tileRow = 0; tileRow < oConfig.TileRowsPerLevel; ++tileRow)
			{
				for(int tileCol = 0; tileCol < oConfig.TileColsPerLevel; ++tileCol)
				{
					// ask the map what type of collectible, if any, appears at this location
					CollectibleType eType = oMap.GetCollectibleTypeFromTileID(tileCol,tileRow);
					
					if(eType != CollectibleType.Undefined)
					{
						aCollectibleLocations[CollectibleLocationIndex].eType = eType;
						
						// translate the tile col and row into true pixel position
						aCollectibleLocations[CollectibleLocationIndex].v2Position.x = tileCol * 12 + 2;
						aCollectibleLocations[CollectibleLocationIndex].v2Position.y = tileRow * 10 + 2;
						
						CollectibleLocationIndex++;
					}
				}
			}
		}
		
		/// <summary>
		/// Places the key on its tile and treasures on theirs, in map order, until the level's
		/// count of treasures is reached or no free object of a tile's type is left.
		/// </summary>
		private void PlaceCollectibles(int curLevel)
		{
			int TreasuresToPlace = oConfig.CollectiblesPerLevel[curLevel];
			
			for(int i = 0; i < CollectibleLocationIndex; ++i)
			{
				CollectibleType eType = aCollectibleLocations[i].eType;
				
				if(eType != CollectibleType.Key && TreasuresToPlace < 1)
				{
					continue;
				}
				
				int index = GetIndexOfInactiveCollectible(eType);
				if(index < 0)
				{
					continue;
				}
				
				CollectibleObject oCollectible = olCollectibles[index];
				// tile positions are whole pixels already, so the transform needs no rounding
				oCollectible.v2Position = aCollectibleLocations[i].v2Position;
				oCollectible.transform.position = oCollectible.v2Position;
				oCollectible.eState = CollectibleState.WaitingToBeCollected;
				oCollectible.stateTimer = 0f;
				oCollectible.gameObject.SetActive(true);
				
				// the player finds the collectible by the tile it stands on
				oMap.CollectibleMapPutCollectibleTransformID(oCollectible.v2Position, oCollectible.TransformID);
				
				if(eType != CollectibleType.Key)
				{
					TreasuresToPlace--;
				}
			}
		}
		
		// ===============================================================
		public void Reset(int curLevel)
		{
			// All collectibles go back to Inactive first, because placement only reuses objects in
			// the Inactive state.
			for(int i = 0; i < olCollectibles.Count; ++i)
			{
				DeactivateCollectible(olCollectibles[i]);
			}
			
			BuildListOfValidCollectibleLocations();
			
			PlaceCollectibles(curLevel);
		}
		
		// ===============================================================
		public void Update()
		{
			for(int i = 0; i < olCollectibles.Count; ++i)
			{
				if(olCollectibles[i].eState == CollectibleState.Collected)
				{
					StateCollectibleCollected(olCollectibles[i]);
				}
			}
		}
		
		// ==============================================================
		private void StateCollectibleCollected(CollectibleObject oCollectible)
		{
			// A collected item stays in view until its timer, run at the animation speed, is over.
			oCollectible.stateTimer += oConfig.CollectibleAnimationSpeed * Time.deltaTime;
			
			if(oCollectible.stateTimer >= 1f)
			{
				DeactivateCollectible(oCollectible);
			}
		}
		
		// ===============================================================
		private int GetIndexOfInactiveCollectible(CollectibleType eType)
		{
			for(int i = 0; i < olCollectibles.Count; ++i)
			{
				if(olCollectibles[i].eState == CollectibleState.Inactive && olCollectibles[i].eType == eType)
				{
					return i;
				}
			}
			
			return -1;
		}
		
		// ===============================================================
		private void DeactivateCollectible(CollectibleObject oCollectible)
		{
			oCollectible.eState = CollectibleState.Inactive;
			
			oCollectible.gameObject.SetActive(false);
		}
		
		// ===========================================================
		public static CollectibleManager SingleInstance
		{
			get
			{
				if(singleInstance == null)
				{
					singleInstance = new CollectibleManager();
				}
				
				return singleInstance;
			}
		}
	}
}
