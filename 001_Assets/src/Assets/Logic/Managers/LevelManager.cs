/*
 * Holds the current zero-based play level as a lazily created singleton that others read,
 * increment or reset.
 */
using UnityEngine;

using Assets.Logic.Enums;
using Assets.Logic.InSceneSingletons;

namespace Assets.Logic.Managers
{
	public class LevelManager
	{
		private static LevelManager singleInstance;
		
		private Configuration					oConfig;
		
		// manage the level we're on
		private int CurPlayLevel;
		
		// ===========================================================
		public LevelManager()
		{
			
		}
		
		// ===========================================================
		public void IncrementPlayLevel()
		{
			CurPlayLevel++;
		}
		
		// ===========================================================
		public int CurrentPlayLevel
		{
			get
			{
				return CurPlayLevel;
			}
		}
		
		// ===========================================================
		public void Reset()
		{
			oConfig = Configuration.SingleInstance;
			// The start level in the configuration is one-based, so a start of 1 gives internal
			// level 0. Until Reset runs, the level reads 0 and no configuration is held.
			CurPlayLevel = oConfig.LevelToStartAt-1;
		}
		
		
		// ===========================================================
		public static LevelManager SingleInstance
		{
			get
			{
				if(singleInstance == null)
				{
					singleInstance = new LevelManager();
				}
				
				return singleInstance;
			}
		}
	}
}
