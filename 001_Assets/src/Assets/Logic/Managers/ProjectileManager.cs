/*
 * Pools player projectile objects taken from the scene and moves each one through a small state
 * machine every frame. Init must run before any other call. It caches the singleton references and
 * fetches the pool, marking every entry Inactive and hidden. LaunchPlayerProjectile claims the
 * first free entry of the requested type and sets it Moving. Update then moves Moving shots by
 * their velocity, probes the terrain next to them and checks the playfield bounds; a shot that
 * hits terrain switches to Impact, plays a short stretched splash, then returns to the pool. This
 * class only toggles pool entries; it never creates or destroys them.
 */
using UnityEngine;
using System.Collections.Generic;
using InControl;

using Assets.Logic.Enums;
using Assets.Logic.InSceneSingletons;
using Assets.Logic.Utility;
using Assets.Logic.GameObjects;

namespace Assets.Logic.Managers
{
	public class ProjectileManager
	{

		/// <summary>
		/// Backing field for SingleInstance, created the first time the property is read.
		/// </summary>
		private static ProjectileManager singleInstance;

		AudioPlayer oAudioPlayer;
		WorldQueryManager oWQM;
		ParticleManager oParticleManager;
		PlayerManager oPlayerManager;
		Sprites oSprites;
		MapHelper oMap;

		/// <summary>
		/// Sprite index for each impact frame, read with the truncated frame counter: frames 0 and
		/// 1 show sprite 1, and frames 2 and 3 show sprite 0. Its length of 4 also sets how long
		/// the impact lasts.
		/// </summary>
		int[] animPlayerProjectileImpact = new int[] { 1, 1, 0, 0 };
		/// <summary>
		/// Scale across the line of travel for each impact frame, shrinking through 3, 2, 2, 1 so
		/// the splash collapses back to normal size.
		/// </summary>
		int[] scalePlayerProjectileImpact = new int[] { 3, 2, 2, 1 };

		/// <summary>
		/// Pool entries whose eState marks them as free (Inactive) or in flight (Moving or Impact).
		/// </summary>
		List<PlayerProjectileObject> olPlayerProjectiles;
		/// <summary>
		/// Enemy pool, filled by InitEnemyProjectiles and stepped by UpdateEnemyProjectiles.
		/// </summary>
		List<EnemyProjectileObject> olEnemyProjectiles;

		#region Public Member Methods
		/// <summary>
		/// Returns the same list object the manager updates, so callers read and change the live
		/// shots.
		/// </summary>
		public List<PlayerProjectileObject> GetPlayerProjectileList()
		{
			return olPlayerProjectiles;
		}

		/// <summary>
		/// Puts the shot at this pool index into the impact animation. The index must be valid in
		/// the list from GetPlayerProjectileList.
		/// </summary>
		public void PlayerProjectileImpact(int index)
		{
			SetNewPlayerProjectileState(olPlayerProjectiles[index], ProjectileStateType.Impact);
		}
		#endregion

		// Init	
		#region Init
		public ProjectileManager()
		{
		}

		/// <summary>
		/// Must run once before Update, Reset or LaunchPlayerProjectile, because those use the
		/// references and the pool list set here.
		/// </summary>
		public void Init()
		{
			oAudioPlayer = AudioPlayer.singleInstance;
			oWQM = WorldQueryManager.SingleInstance;
			oParticleManager = ParticleManager.SingleInstance;
			oPlayerManager = PlayerManager.SingleInstance;
			oSprites = Sprites.SingleInstance;
			oMap = MapHelper.SingleInstance;
			InitPlayerProjectiles();

		}

		/// <summary>
		/// Returns every player shot to the pool and hides it. Enemy projectiles are left as they
		/// are.
		/// </summary>
		public void Reset()
		{
			for (int i = 0; i < olPlayerProjectiles.Count; ++i) {
				DeactivatePlayerProjectile(olPlayerProjectiles[i]);
			}
		}
		#endregion

		// Update
		#region Update Methods
		public void Update()
		{
			UpdatePlayerProjectiles();
		}

		public bool LaunchPlayerProjectile(ProjectileType eType, Vector2 v2Position, Vector2 v2Velocity)
		{

			// With no free entry of eType the launch fails at once: nothing is played, changed or
			// shown.
			int index = GetIndexOfInactivePlayerProjectile(eType);
			if (index == -1) {
				return false;
			}

			// Play player shooting sound here
			oAudioPlayer.PlayHighPrioritySound(SoundType.Gameplay_PlayerShoot);

			olPlayerProjectiles[index].v2Position = v2Position;
			olPlayerProjectiles[index].v2Velocity = v2Velocity;

			olPlayerProjectiles[index].v2Size.x = 4;
			olPlayerProjectiles[index].v2Size.y = 4;
			// Scale is reset too, since a burst cut short can leave the pooled shot stretched.
			olPlayerProjectiles[index].v2Scale.x = 1.0f;
			olPlayerProjectiles[index].v2Scale.y = 1.0f;
			olPlayerProjectiles[index].transform.localScale = olPlayerProjectiles[index].v2Scale;

			olPlayerProjectiles[index].eState = ProjectileStateType.Moving;

			// The transform gets the exact launch position here; later frames snap it to whole
			// pixels.
			olPlayerProjectiles[index].transform.position = v2Position;

			olPlayerProjectiles[index].renderer.sprite = oSprites.PlayerMagicMissile[0];
			olPlayerProjectiles[index].frame = 0.0f;

			olPlayerProjectiles[index].gameObject.SetActive(true);

			return true;
		}

		/// <summary>
		/// Inactive entries match no case, so only launched shots do any work.
		/// </summary>
		private void UpdatePlayerProjectiles()
		{

			if (olPlayerProjectiles.Count < 1) {
				return;
			}

			for (int i = 0; i < olPlayerProjectiles.Count; i++) {
				switch (olPlayerProjectiles[i].eState) {
					case ProjectileStateType.Moving:
						StatePlayerProjectileMoving(olPlayerProjectiles[i]);
						break;

					case ProjectileStateType.Impact:
						StatePlayerProjectileImpact(olPlayerProjectiles[i]);
						break;

				}
			}

		}

		private void UpdateEnemyProjectiles()
		{

			if (olEnemyProjectiles.Count < 1) {
				return;
			}

			for (int i = 0; i < olEnemyProjectiles.Count; i++) {
				switch (olEnemyProjectiles[i].eState) {
					case ProjectileStateType.Moving:
						StateEnemyProjectileMoving(olEnemyProjectiles[i]);
						break;

				}
			}
		}

		/// <summary>
		/// The frame counter grows by 20 per second, so the 4-entry tables play in about 0.2 s. At
		/// 60 fps that is about 12 calls: 0, 0.33, 0.67, 1.0, and so on. Shots with vertical
		/// velocity stretch in x, and horizontal ones stretch in y, so the splash spreads across
		/// the direction of travel.
		/// </summary>
		private void StatePlayerProjectileImpact(PlayerProjectileObject oProjectile)
		{

			int index = animPlayerProjectileImpact[(int)oProjectile.frame];

			if (oProjectile.v2Velocity.y != 0.0f) {
				oProjectile.v2Scale.x = scalePlayerProjectileImpact[(int)oProjectile.frame];
			}
			else {
				oProjectile.v2Scale.y = scalePlayerProjectileImpact[(int)oProjectile.frame];
			}

			oProjectile.renderer.sprite = oSprites.PlayerMagicMissile[index];
			oProjectile.transform.localScale = oProjectile.v2Scale;

			oProjectile.frame += 20.0f * Time.deltaTime;

			// On entry frame is always below 4, because reaching 4 deactivates the shot; so both
			// table reads above stay in range.
			if (oProjectile.frame >= animPlayerProjectileImpact.Length) {
				DeactivatePlayerProjectile(oProjectile);
			}
		}

		private void StatePlayerProjectileMoving(PlayerProjectileObject oProjectile)
		{
			// The terrain probe is offset from the position by travel direction: +6 in x when
			// moving right, +2 when moving left, +4 in y when moving up and -1 when moving down. A
			// zero component adds no offset.
			Vector2 v2Collision;

			// determine collision check point
			v2Collision.x = oProjectile.v2Position.x;
			v2Collision.y = oProjectile.v2Position.y;

			if (oProjectile.v2Velocity.x < 0.0f) {
				v2Collision.x += 2.0f;
			}
			else if (oProjectile.v2Velocity.x > 0.0f) {
				v2Collision.x += 6.0f;
			}

			if (oProjectile.v2Velocity.y < 0.0f) {
				v2Collision.y -= 1.0f;
			}
			else if (oProjectile.v2Velocity.y > 0.0f) {
				v2Collision.y += 4.0f;
			}

			// Check for collision with terrain
			if (!oMap.CanMoveTo(v2Collision)) {

				// Change state  - impact
				SetNewPlayerProjectileState(oProjectile, ProjectileStateType.Impact);
				// Returning here skips the move, so the impact plays where the shot stood this
				// frame.
				oAudioPlayer.PlayLowPrioritySound(SoundType.Gameplay_WallHitByMagic);
				return;
			}

			// Check for collision with edges of playable area
			if (oProjectile.v2Position.x < 0.0f) {
				DeactivatePlayerProjectile(oProjectile);
			}
			else if (oProjectile.v2Position.x > 256.0f) {
				DeactivatePlayerProjectile(oProjectile);
			}
			else if (oProjectile.v2Position.y < 0.0f) {
				DeactivatePlayerProjectile(oProjectile);
			}
			else if (oProjectile.v2Position.y > 126.0f) {
				DeactivatePlayerProjectile(oProjectile);
			}

			// update projectile position
			oProjectile.v2Position += oProjectile.v2Velocity * Time.deltaTime;
			// The position is integrated in floats and only the shown transform is snapped, so
			// slow shots still build up sub-pixel movement.
			UpdatePlayerProjectilePositionByPixels(oProjectile);

			// The flight animation runs at 10 frames per second and loops over every
			// PlayerMagicMissile sprite.
			oProjectile.frame += 10.0f * Time.deltaTime;

			if (oProjectile.frame >= oSprites.PlayerMagicMissile.Length) {
				oProjectile.frame = 0.0f;
			}

			oProjectile.renderer.sprite = oSprites.PlayerMagicMissile[(int)oProjectile.frame];
		}

		/// <summary>
		/// Enemy shots fly until x leaves the range -125 to 125; y is not checked.
		/// </summary>
		private void StateEnemyProjectileMoving(EnemyProjectileObject oProjectile)
		{
			// update projectile position
			oProjectile.v2Position += oProjectile.v2Velocity * Time.deltaTime;
			UpdateEnemyProjectilePositionByPixels(oProjectile);

			// check for miss
			if (oProjectile.v2Position.x > 125.0f) {
				DeactivateEnemyProjectile(oProjectile);
			}
			else if (oProjectile.v2Position.x < -125.0f) {
				DeactivateEnemyProjectile(oProjectile);
			}
		}
		#endregion

		// Pool management
		#region Pool Management Methods		
		private void InitPlayerProjectiles()
		{
			// The pool comes from the scene object named "PlayerProjectiles".
			olPlayerProjectiles = oWQM.GetPlayerProjectileObjectsList("PlayerProjectiles");
			if (olPlayerProjectiles == null) {
				Debug.Log("InitPlayerProjectiles() Player Missile list is NULL!");
			}

			if (olPlayerProjectiles.Count < 1) {
				return;
			}

			// Every entry starts free and hidden, so GetIndexOfInactivePlayerProjectile can hand
			// it out.
			for (int i = 0; i < olPlayerProjectiles.Count; ++i) {
				olPlayerProjectiles[i].eState = ProjectileStateType.Inactive;
				olPlayerProjectiles[i].gameObject.SetActive(false);
			}
		}

		private void InitEnemyProjectiles()
		{
			olEnemyProjectiles = oWQM.GetEnemyProjectileObjectsList("EnemyProjectilesContainer");

			if (olEnemyProjectiles.Count < 1) {
				return;
			}

			for (int i = 0; i < olEnemyProjectiles.Count; ++i) {
				olEnemyProjectiles[i].eState = ProjectileStateType.Inactive;
				olEnemyProjectiles[i].gameObject.SetActive(false);
			}
		}
		#endregion

		// State Helpers
		#region State Helpers
		private void SetNewPlayerProjectileState(PlayerProjectileObject oProjectile, ProjectileStateType eNewState)
		{
			// Entering Impact resets scale to 1, frame to 0 and the sprite to 1, matching the
			// first entry of animPlayerProjectileImpact, so the splash starts clean. Any other
			// state only records the new value.
			switch (eNewState) {
				case ProjectileStateType.Impact:
					oProjectile.v2Scale.x = 1.0f;
					oProjectile.v2Scale.y = 1.0f;
					oProjectile.frame = 0.0f;
					oProjectile.renderer.sprite = oSprites.PlayerMagicMissile[1];
					oProjectile.transform.localScale = oProjectile.v2Scale;
					break;
			}

			oProjectile.eState = eNewState;


		}

		private void SetNewEnemyProjectileState(EnemyProjectileObject oProjectile, ProjectileStateType eNewState)
		{
			oProjectile.eState = eNewState;
		}
		#endregion

		// Utilities
		#region Utilities
		private void UpdatePlayerProjectilePositionByPixels(PlayerProjectileObject oProjectile)
		{
			// The (int) casts truncate toward zero: 12.8 becomes 12, and -0.5 becomes 0.
			Vector2 v2Position = oProjectile.v2Position;

			v2Position.x = (int)v2Position.x;
			v2Position.y = (int)v2Position.y;

			oProjectile.transform.position = v2Position;
		}

		private void UpdateEnemyProjectilePositionByPixels(EnemyProjectileObject oProjectile)
		{
			Vector2 v2Position = oProjectile.v2Position;

			v2Position.x = (int)v2Position.x;
			v2Position.y = (int)v2Position.y;

			oProjectile.transform.position = v2Position;
		}


		/// <summary>
		/// A linear scan that returns the first free entry matching eType, or -1 when there is
		/// none.
		/// </summary>
		private int GetIndexOfInactivePlayerProjectile(ProjectileType eType)
		{
			int index = -1;

			for (int i = 0; i < olPlayerProjectiles.Count; ++i) {

				if ((olPlayerProjectiles[i].eType == eType) && (olPlayerProjectiles[i].eState == ProjectileStateType.Inactive)) {
					index = i;
					break;
				}
			}

			return index;
		}

		private int GetIndexOfInactiveEnemyProjectile(ProjectileType eType)
		{

			int index = -1;

			for (int i = 0; i < olEnemyProjectiles.Count; ++i) {

				if ((olEnemyProjectiles[i].eType == eType) && (olEnemyProjectiles[i].eState == ProjectileStateType.Inactive)) {
					index = i;
					break;
				}
			}

			return index;
		}

		private void DeactivatePlayerProjectile(PlayerProjectileObject oProjectile)
		{
			// Marking the entry Inactive makes it free to be found by
			// GetIndexOfInactivePlayerProjectile again.
			oProjectile.eState = ProjectileStateType.Inactive;
			oProjectile.gameObject.SetActive(false);
		}

		private void DeactivateEnemyProjectile(EnemyProjectileObject oProjectile)
		{
			oProjectile.eState = ProjectileStateType.Inactive;
			oProjectile.gameObject.SetActive(false);
		}
		#endregion

		// Singleton
		#region Singleton Instances
		public static ProjectileManager SingleInstance
		{
			// Creating the instance does not initialise it; Init must still be called on it.
			get
			{
				if (singleInstance == null) {
					singleInstance = new ProjectileManager();
				}

				return singleInstance;
			}
		}
		#endregion
	}
}
