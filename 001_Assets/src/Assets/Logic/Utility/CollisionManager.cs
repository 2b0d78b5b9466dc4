using Assets.Logic.Enums;
using Assets.Logic.GameObjects;
using Assets.Logic.Managers;
using System.Collections.Generic;
using UnityEngine;


namespace Assets.Logic.Utility
{
    /// <summary>
    /// This class manages the collision detection in the game
    /// 
    /// Uses the Singleton pattern.
    /// </summary>
    public class CollisionManager
    {
        /// <summary>
        /// Created lazily by SingleInstance; Init must run before CheckAll, or the manager
        /// references below stay null.
        /// </summary>
        private static CollisionManager singleInstance;

        private PlayerManager oPlayerManager;
        private EnemyManager oEnemyManager;
        private EnemySpawnerManager oEnemySpawnerManager;
        private ProjectileManager oProjectileManager;

        /// <summary>
        /// Scratch corners reused by BoxColl on every call, so the test allocates nothing per frame
        /// but is not reentrant.
        /// </summary>
        private Vector2 v2ULCorner1;
        private Vector2 v2BRCorner1;
        private Vector2 v2ULCorner2;
        private Vector2 v2BRCorner2;

        /// <summary>
        /// Not to be used; Singleton implementation. Call SingleInstance property instead!
        /// </summary>
        public CollisionManager()
        {

        }

        /// <summary>
        /// Function to initialize the manager at the beginning of the game
        /// </summary>
        public void Init()
        {
            oPlayerManager = PlayerManager.SingleInstance;
            oEnemyManager = EnemyManager.SingleInstance;
            oEnemySpawnerManager = EnemySpawnerManager.SingleInstance;
            oProjectileManager = ProjectileManager.SingleInstance;
        }

        /// <summary>
        ///  Function to initiate the detection in all objects that qualify for it
        /// </summary>
        public void CheckAll()
        {
            // Contact damage is applied before shots are resolved, so the hero can be hit in the
            // same frame an enemy is shot dead.
            EnemiesHitPlayer();
            EnemySpawnersHitPlayer();
            PlayerProjectilesHitEnemy();
            PlayerProjectilesHitEnemySpawner();
        }

        /// <summary>
        /// Internal Function to see if an Enemy has collided with a player
        /// </summary>
        public void EnemiesHitPlayer()
        {
            Vector2 v2PlayerPos = oPlayerManager.PlayerPosition;
            Vector2 v2PlayerSize = oPlayerManager.PlayerSize;

            List<EnemyObject> oEnemyObjList = oEnemyManager.GetEnemyList();
            // At most one hit per call: touching several enemies still deals a single 100 damage
            // per frame.
            bool bCollision = false;

            for (int i = 0; i < oEnemyObjList.Count; i++)
            {
                // Inactive and dying enemies are skipped so a corpse cannot hurt the hero.
                if (oEnemyObjList[i].eState != EnemyStateType.Inactive && oEnemyObjList[i].eState != EnemyStateType.Death)
                {
                    if (BoxColl(v2PlayerPos, v2PlayerSize, oEnemyObjList[i].v2Position, oEnemyObjList[i].v2Size))
                    {
                        bCollision = true;

                        break;
                    }
                }
            }

            // Damage is applied once after the loop, not per enemy, so overlaps do not stack.
            if (bCollision)
            {
                oPlayerManager.DamagePlayer(100);
            }
        }

        /// <summary>
        /// Internal Function to see if an Enemy Spawner has collided with a player
        /// </summary>
        public void EnemySpawnersHitPlayer()
        {
            Vector2 v2PlayerPos = oPlayerManager.PlayerPosition;
            Vector2 v2PlayerSize = oPlayerManager.PlayerSize;

            List<EnemySpawnerObject> oEnemySpawnerObjList = oEnemySpawnerManager.GetEnemySpawnersList();
            bool bCollision = false;

            for (int i = 0; i < oEnemySpawnerObjList.Count; i++)
            {
                // Inactive and dying spawners are skipped, as in PlayerProjectilesHitEnemySpawner.
                if (oEnemySpawnerObjList[i].eState != EnemySpawnerStateType.Inactive && oEnemySpawnerObjList[i].eState != EnemySpawnerStateType.Death)
                {
                    if (BoxColl(v2PlayerPos, v2PlayerSize, oEnemySpawnerObjList[i].v2Position, oEnemySpawnerObjList[i].v2Size))
                    {
                        bCollision = true;

                        break;
                    }
                }
            }

            if (bCollision)
            {
                oPlayerManager.DamagePlayer(100);
            }
        }

        /// <summary>
        /// Internal Function to see if a player projectile has collided with an enemy
        /// </summary>
        public void PlayerProjectilesHitEnemy()
        {
            List<EnemyObject> oEnemyObjList = oEnemyManager.GetEnemyList();
            List<PlayerProjectileObject> oPlayerProjectileObjList = oProjectileManager.GetPlayerProjectileList();

            for (int p = 0; p < oPlayerProjectileObjList.Count; p++)
            {
                // Only Moving projectiles count, so a shot that already impacted this frame cannot
                // hit again.
                if (oPlayerProjectileObjList[p].eState == ProjectileStateType.Moving)
                {
                    for (int e = 0; e < oEnemyObjList.Count; e++)
                    {
                        if (oEnemyObjList[e].eState != EnemyStateType.Inactive && oEnemyObjList[e].eState != EnemyStateType.Death)
                        {
                            if (BoxColl(oPlayerProjectileObjList[p].v2Position, oPlayerProjectileObjList[p].v2Size, oEnemyObjList[e].v2Position, oEnemyObjList[e].v2Size))
                            {
                                // The index p is passed, so the projectile list must keep its
                                // order while this loop runs.
                                oProjectileManager.PlayerProjectileImpact(p);

                                oEnemyManager.DamageEnemy(e, 1, false);

                                // One projectile damages at most one enemy; the break stops a
                                // single shot hitting overlapping enemies.
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Internal Function to see if a player projectile has collided with an enemy Spawner
        /// </summary>
        public void PlayerProjectilesHitEnemySpawner()
        {
            List<EnemySpawnerObject> oEnemySpawnerObjList = oEnemySpawnerManager.GetEnemySpawnersList();
            List<PlayerProjectileObject> oPlayerProjectileObjList = oProjectileManager.GetPlayerProjectileList();

            for (int p = 0; p < oPlayerProjectileObjList.Count; p++)
            {
                if (oPlayerProjectileObjList[p].eState == ProjectileStateType.Moving)
                {
                    for (int e = 0; e < oEnemySpawnerObjList.Count; e++)
                    {
                        if (oEnemySpawnerObjList[e].eState != EnemySpawnerStateType.Inactive && oEnemySpawnerObjList[e].eState != EnemySpawnerStateType.Death)
                        {
                            if (BoxColl(oPlayerProjectileObjList[p].v2Position, oPlayerProjectileObjList[p].v2Size, oEnemySpawnerObjList[e].v2Position, oEnemySpawnerObjList[e].v2Size))
                            {
                                oProjectileManager.PlayerProjectileImpact(p);

                                // Spawners take 1 damage per projectile, the same as enemies.
                                oEnemySpawnerManager.DamageEnemySpawner(e, 1);
                            
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Box-to-Box Collision Detection test
        /// 
        /// Uses Center Position and Size of each object
        /// </summary>
        /// <param name="v2CenterPosition1">Position of the Center of the 1st object</param>
        /// <param name="v2Size1">Size of the 1st object</param>
        /// <param name="v2CenterPosition2">Position of the Center of the 2nd object</param>
        /// <param name="v2Size2">Size of the 2nd object</param>
        /// <returns>True if both boxes overlap</returns>
        private bool BoxColl(Vector2 v2CenterPosition1, Vector2 v2Size1, Vector2 v2CenterPosition2, Vector2 v2Size2)
        {
            // Y grows upward here: the upper-left corner adds half the height and the bottom-right
            // subtracts it. Example: center (10,10), size (4,6) gives UL (8,13) and BR (12,7).
            v2ULCorner1.x = v2CenterPosition1.x - (v2Size1.x / 2.0f);
            v2ULCorner1.y = v2CenterPosition1.y + (v2Size1.y / 2.0f);
            v2BRCorner1.x = v2CenterPosition1.x + (v2Size1.x / 2.0f);
            v2BRCorner1.y = v2CenterPosition1.y - (v2Size1.y / 2.0f);

            v2ULCorner2.x = v2CenterPosition2.x - (v2Size2.x / 2.0f);
            v2ULCorner2.y = v2CenterPosition2.y + (v2Size2.y / 2.0f);
            v2BRCorner2.x = v2CenterPosition2.x + (v2Size2.x / 2.0f);
            v2BRCorner2.y = v2CenterPosition2.y - (v2Size2.y / 2.0f);

            // Separating-axis test on each side. Equal edges do not return false, so boxes that
            // only touch count as a hit.
            if (v2ULCorner1.x > v2BRCorner2.x) return false;
            if (v2ULCorner2.x > v2BRCorner1.x) return false;
            if (v2ULCorner1.y < v2BRCorner2.y) return false;
            if (v2ULCorner2.y < v2BRCorner1.y) return false;

            return true;
        }

        /// <summary>
        /// Singleton Instance property
        /// </summary>
        public static CollisionManager SingleInstance
        {
            get
            {
                // Lazy creation is not synchronized, which assumes access from Unity's main thread
                // only.
                if (singleInstance==null)
                {
                    singleInstance = new CollisionManager();
                }
                return singleInstance;
            }
        }
    }
}
