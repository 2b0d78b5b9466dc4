using UnityEngine;

using Assets.Logic.InSceneSingletons;
using Assets.Logic.GameObjects;
using Assets.Logic.Enums;
using Assets.Logic.Utility;

namespace Assets.Logic.Managers
{
	/// <summary>
	/// Owns the arrow object "ExitArrow" that points at the exit once the key has unlocked it.
	/// </summary>
	public class DecorativeManager
	{
		private static DecorativeManager singleInstance;
		
		private WorldQueryManager 		oWQM		= WorldQueryManager.SingleInstance;
		private Configuration			oConfig		= null;
		private Sprites					oSprites	= null;
		
		private ArrowObject				oArrow;
		
		// ===============================================================
		public DecorativeManager()
		{
		}
		
		// ===============================================================
		public void Init()
		{
			oConfig = Configuration.SingleInstance;
			oSprites = Sprites.SingleInstance;
			
			oArrow = new ArrowObject();
			oArrow.gameObject = oWQM.GetGameObject("ExitArrow");
			oArrow.transform = oArrow.gameObject.transform;
			oArrow.renderer = oArrow.gameObject.GetComponent<SpriteRenderer>();
			
			Reset();
		}
		
		// ===============================================================
		public void Reset()
		{
			// Inactive must be set explicitly, because a default-initialised state reads Active.
			oArrow.eState = ArrowStateType.Inactive;
			oArrow.gameObject.SetActive(false);
		}
		
		// ===============================================================
		public void ActivateArrowObject(Vector2 v2Position)
		{
			// because pixel graphics are zoomed, the transform is rounded off to a whole pixel
			v2Position.x = (int)v2Position.x;
			v2Position.y = (int)v2Position.y;
			oArrow.transform.position = v2Position;
			
			oArrow.frame = 0f;
			oArrow.renderer.sprite = oSprites.ExitArrow[0];
			oArrow.eState = ArrowStateType.Active;
			oArrow.gameObject.SetActive(true);
		}
		
		// ===============================================================
		public void Update()
		{
			if(oArrow.eState != ArrowStateType.Active)
			{
				return;
			}
			
			// Animated as the title menu cursor is: three ExitArrow frames at the cursor's speed.
			oArrow.frame += oConfig.MenuCursorAnimSpeed * Time.deltaTime;
			if(oArrow.frame > 2.999f)
			{
				oArrow.frame = 0.0f;
			}
			
			oArrow.renderer.sprite = oSprites.ExitArrow[(int)oArrow.frame];
		}
		
		// ===========================================================
		public static DecorativeManager SingleInstance
		{
			get
			{
				if(singleInstance == null)
				{
					singleInstance = new DecorativeManager();
				}
				
				return singleInstance;
			}
		}
	}
}
