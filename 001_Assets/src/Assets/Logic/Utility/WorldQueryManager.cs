/*
 * Builds typed wrappers from the Unity scene by name. Each Get method finds a container GameObject
 * with GameObject.Find, walks its children and copies each child's Transform, GameObject and
 * SpriteRenderer into a new wrapper. Callers reach it through the lazily created SingleInstance.
 * The class holds no other state, so every call searches the scene again and returns fresh
 * wrappers. A missing container is not treated as an error: the method returns an empty list or a
 * wrapper with unset fields, and some methods also write a Debug.Log line. Some methods read only
 * direct children; others walk the whole subtree, including inactive objects, and type each object
 * by its tag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Assets.Logic.GameObjects;

namespace Assets.Logic.Utility
{
    public class WorldQueryManager
    {
        /// <summary>
        /// Backing field for SingleInstance; it stays null until the getter first runs.
        /// </summary>
        private static WorldQueryManager singleInstance;

        static WorldQueryManager()
        {
        }

        public static WorldQueryManager SingleInstance
        {
            get
            {
                // The instance is created on first access and later reads return the same object.
                // The constructor is public, so a caller using new gets a separate instance that
                // does not share this one.
                if (singleInstance == null)
                    singleInstance = new WorldQueryManager();

                return singleInstance;
            }
        }

        public WorldQueryManager()
        {
        }

        /// <summary>
        /// Looks the object up by name, and GameObject.Find sees only active objects. If nothing is
        /// found, the wrapper comes back with gameObject null and transform and renderer unset, so
        /// callers must test gameObject before using it.
        /// </summary>
        public PlayerObject GetPlayerObject(string gameObjectName)
        {
            PlayerObject p = new PlayerObject();
            p.gameObject = GameObject.Find(gameObjectName);
            if (p.gameObject == null)
            {
                return p;
            }

            p.transform = p.gameObject.GetComponent<Transform>();
            p.renderer = p.gameObject.GetComponent<SpriteRenderer>();
            return p;
        }

        /// <summary>
        /// Unlike GetPlayerObject, this does not store the found GameObject in the wrapper; it
        /// keeps only the Transform and SpriteRenderer. If the object is missing, both are left
        /// unset.
        /// </summary>
        public MenuCursorObject GetTitleCursorObject(string gameObjectName)
        {
            MenuCursorObject m = new MenuCursorObject();
            GameObject gameObject = GameObject.Find(gameObjectName);
            if (gameObject == null)
            {
                return m;
            }

            m.transform = gameObject.GetComponent<Transform>();
            m.renderer = gameObject.GetComponent<SpriteRenderer>();
            return m;
        }

        public GameObject GetGameObject(string gameObjectName)
        {
            return GameObject.Find(gameObjectName);
        }

        /// <summary>
        /// Collects only the container's direct children, active or not, because enumerating a
        /// Transform yields its immediate children. Each child becomes a level text entry.
        /// </summary>
        public List<LevelTextObject> GetLevelAnnounceObjects(string gameObjectContainerName)
        {
            List<LevelTextObject> l = new List<LevelTextObject>();

            GameObject Container = GameObject.Find(gameObjectContainerName); // object should be an empty container
            if (Container == null)
                return l;

            foreach (Transform child in Container.transform) // add the child objects to the list
            {
                // Skips any child that has the same name as the container.
                if (child.name != gameObjectContainerName)
                {
                    LevelTextObject textObject = new LevelTextObject();
                    textObject.gameObject = child.gameObject;
                    textObject.renderer = child.gameObject.GetComponent<SpriteRenderer>();
                    // Each entry's stored colour starts as white at zero alpha, which is fully
                    // transparent. The renderer itself is not changed here.
                    textObject.color.r = 1.0f;
                    textObject.color.g = 1.0f;
                    textObject.color.b = 1.0f;
                    textObject.color.a = 0.0f;
                    l.Add(textObject);
                }
            }

            return l;
        }

        /// <summary>
        /// Walks the full subtree under the container, inactive objects included, and turns each
        /// recognised tagged object into an EnemyObject.
        /// </summary>
        public List<EnemyObject> GetEnemyObjectsList(string enemyContainerName)
        {
            List<EnemyObject> l = new List<EnemyObject>();

            GameObject enemyContainer = GameObject.Find(enemyContainerName); // object should be an empty container
            if (enemyContainer == null)
                return l;

                // Get reference to all enemies nested within the enemy container
            foreach (Transform child in enemyContainer.GetComponentsInChildren<Transform>(true))
            {
                // GetComponentsInChildren also returns the container's own Transform; the parent
                // test drops it when the container is a scene root. An object is skipped when its
                // direct parent has activeSelf false, or when it is tagged "container" in any
                // letter case. Objects nested under an active sub-container are still collected.
                if (child.transform.parent != null && child.transform.parent.gameObject.activeSelf == true &&
                    child.tag.ToLower() != "container") // add the child layer objects to the list
                {
                    EnemyObject o = new EnemyObject();
                    o.transform = child;
                    o.gameObject = child.gameObject;
                    // The instance ID gives each wrapper a key that is distinct for each object in
                    // the running session.
                    o.TransformID = child.GetInstanceID();
                    o.renderer = o.gameObject.GetComponent<SpriteRenderer>();

                    // create the enemy type
                    switch (child.gameObject.tag)
                    {
                        case "EnemyNormal":
                            o.eType = Enums.EnemyType.normal;
                            l.Add(o);
                            break;
                        case "EnemySlow":
                            o.eType = Enums.EnemyType.slowtough;
                            l.Add(o);
                            break;
                        case "EnemyFast":
                            o.eType = Enums.EnemyType.fastweak;
                            l.Add(o);
                            break;
                        case "EnemyLevelGuardian":
                            o.eType = Enums.EnemyType.levelguardian;
                            l.Add(o);
                            break;
                    }
                }
            }

            return l;
        }

        /// <summary>
        /// Returns every Transform in the container's subtree, inactive ones included, except those
        /// tagged "container" in any case. There is no parent test, so the container's own
        /// Transform is in the list unless it carries that tag.
        /// </summary>
        public List<Transform> GetBarrierTransformsList(string gameObjectContainerName)
        {
            List<Transform> l = new List<Transform>();

            GameObject Container = GameObject.Find(gameObjectContainerName); // object should be an empty container
            if (Container == null)
            {
                Debug.Log("GetBarrierGameObjectsList could not find Barriers container named " + gameObjectContainerName);
                return l;
            }

            // Get reference to all barriers nested within the container
            foreach (Transform tBarrier in Container.GetComponentsInChildren<Transform>(true))
            {
                if (tBarrier.tag.ToLower() != "container")
                {
                    l.Add(tBarrier);
                }
            }

            return l;
        }

        /// <summary>
        /// Wraps each direct child of the container as a player projectile with zero velocity.
        /// Children are not filtered by tag, so each one gets an entry.
        /// </summary>
        public List<PlayerProjectileObject> GetPlayerProjectileObjectsList(string gameObjectContainerName)
        {
            List<PlayerProjectileObject> l = new List<PlayerProjectileObject>();

            GameObject Container = GameObject.Find(gameObjectContainerName); // object should be an empty container
            if (Container == null)
            {
                Debug.Log("GetPlayerProjectileObjectsInfoList could not find Projectiles container named " + gameObjectContainerName);
                return l;
            }

            foreach (Transform child in Container.transform) // add the child layer objects to the list
            {
                PlayerProjectileObject o = new PlayerProjectileObject();
                o.eType = Enums.ProjectileType.PlayerProjectile;
                o.transform = child;
                o.gameObject = child.gameObject;
                o.renderer = o.gameObject.GetComponent<SpriteRenderer>();
                o.v2Velocity = Vector2.zero;
                l.Add(o);
            }

            return l;
        }

        /// <summary>
        /// Works the same way as the player projectile query, but types each entry as
        /// EnemyProjectileNormal.
        /// </summary>
        public List<EnemyProjectileObject> GetEnemyProjectileObjectsList(string gameObjectContainerName)
        {
            List<EnemyProjectileObject> l = new List<EnemyProjectileObject>();

            GameObject Container = GameObject.Find(gameObjectContainerName); // object should be an empty container
            if (Container == null)
            {
                Debug.Log("GetEnemyProjectileObjectsList could not find Projectiles container named " + gameObjectContainerName);
                return l;
            }

            foreach (Transform child in Container.transform) // add the child layer objects to the list
            {
                EnemyProjectileObject o = new EnemyProjectileObject();
                o.eType = Enums.ProjectileType.EnemyProjectileNormal;
                o.transform = child;
                o.gameObject = child.gameObject;
                o.renderer = o.gameObject.GetComponent<SpriteRenderer>();
                o.v2Velocity = Vector2.zero;
                l.Add(o);
            }

            return l;
        }

        /// <summary>
        /// Fills one list from two containers: explosion children first, then hit children, each
        /// typed by the container it came from. For example, 5 explosion children and 3 hit
        /// children give 8 entries, with indices 0 to 4 as explosions. If the explosion container
        /// is missing, the hit container is never searched and the list is empty. If only the hit
        /// container is missing, the explosions alone are returned.
        /// </summary>
        public List<ParticleObject> GetParticleObjectsList(string ExplosionContainerName, string HitContainerName)
        {
            List<ParticleObject> l = new List<ParticleObject>();

            // Process the Explosion Container
            GameObject Container = GameObject.Find(ExplosionContainerName); // object should be an empty container
            if (Container == null)
            {
                Debug.Log("GetParticleObjectsList could not find Explosion Particles container named " + ExplosionContainerName);
                return l;
            }

            foreach (Transform child in Container.transform) // add the child layer objects to the list
            {
                ParticleObject o = new ParticleObject();
                o.eType = Enums.ParticleType.Explosion;
                o.transform = child;
                o.gameObject = child.gameObject;
                o.renderer = child.GetComponent<SpriteRenderer>();
                o.v3Velocity = Vector3.zero;
                l.Add(o);
            }

            // Process the Hit Container

            Container = GameObject.Find(HitContainerName); // object should be an empty container
            if (Container == null)
            {
                Debug.Log("GetParticleObjectsList could not find Hit Particles container named " + HitContainerName);
                return l;
            }

            foreach (Transform child in Container.transform) // add the child layer objects to the list
            {
                ParticleObject o = new ParticleObject();
                o.eType = Enums.ParticleType.Hit;
                o.transform = child;
                o.gameObject = child.gameObject;
                o.renderer = child.GetComponent<SpriteRenderer>();
                o.v3Velocity = Vector3.zero;
                l.Add(o);
            }

            return l;
        }

        /// <summary>
        /// Walks the subtree with the same filters as GetEnemyObjectsList. It recognises only the
        /// tags DecorPlant1, DecorPlant2 and Bubble, so this method never produces ShrinkingBubble
        /// or WaterSurface entries.
        /// </summary>
        public List<DecorativeObject> GetDecorativeObjectsList(string ContainerName)
        {
            List<DecorativeObject> l = new List<DecorativeObject>();

            GameObject Container = GameObject.Find(ContainerName); // object should be an empty container
            if (Container == null)
                return l;

            foreach (Transform child in Container.GetComponentsInChildren<Transform>(true))
            {
                if (child.transform.parent != null && child.transform.parent.gameObject.activeSelf == true &&
                    child.tag.ToLower() != "container") // add the child layer objects to the list
                {
                    DecorativeObject o = new DecorativeObject();
                    o.transform = child;
                    o.gameObject = child.gameObject;
                    o.TransformID = child.GetInstanceID();
                    o.renderer = o.gameObject.GetComponent<SpriteRenderer>();

                    // create the decorator type
                    switch (child.gameObject.tag)
                    {
                        case "DecorPlant1":
                            o.eType = Enums.DecorationType.Plant1;
                            l.Add(o);
                            break;
                        case "DecorPlant2":
                            o.eType = Enums.DecorationType.Plant2;
                            l.Add(o);
                            break;
                        case "Bubble":
                            o.eType = Enums.DecorationType.RisingBubble;
                            l.Add(o);
                            break;
                    }
                }
            }

            return l;
        }

        /// <summary>
        /// Wraps each direct child as a diver with zero velocity. It logs and returns an empty list
        /// when the container is missing.
        /// </summary>
        public List<DiverObject> GetDiverObjectsList(string gameObjectContainerName)
        {
            List<DiverObject> l = new List<DiverObject>();

            GameObject Container = GameObject.Find(gameObjectContainerName); // object should be an empty container
            if (Container == null)
            {
                Debug.Log("GetDiverObjectsList could not find divers container named " + gameObjectContainerName);
                return l;
            }

            foreach (Transform child in Container.transform) // add the child layer objects to the list
            {
                DiverObject o = new DiverObject();
                o.transform = child;
                o.gameObject = child.gameObject;
                o.renderer = o.gameObject.GetComponent<SpriteRenderer>();
                o.v2Velocity = Vector2.zero;
                l.Add(o);
            }

            return l;
        }

        /// <summary>
        /// Wraps each direct child of the container as a ladder entry, active or not.
        /// </summary>
        public List<LadderObject> GetLadderObjects(string gameObjectContainerName)
        {
            List<LadderObject> l = new List<LadderObject>();

            GameObject Container = GameObject.Find(gameObjectContainerName); // object should be an empty container
            if (Container == null)
            {
                Debug.Log("GetLadderObject could not find ladder container named " + gameObjectContainerName);
                return l;
            }

            foreach (Transform child in Container.transform) // add the child layer objects to the list
            {
                LadderObject o = new LadderObject();
                o.transform = child;
                o.gameObject = child.gameObject;
                o.renderer = o.gameObject.GetComponent<SpriteRenderer>();
                l.Add(o);
            }

            return l;
        }

        /// <summary>
        /// Wraps each direct child of the container as a shark part entry, with no tag filtering.
        /// </summary>
        public List<SharkpartObject> GetSharkPartObjects(string gameObjectContainerName)
        {
            List<SharkpartObject> l = new List<SharkpartObject>();

            GameObject Container = GameObject.Find(gameObjectContainerName); // object should be an empty container
            if (Container == null)
            {
                Debug.Log("GetSharkPartObjects could not find ladder container named " + gameObjectContainerName);
                return l;
            }

            foreach (Transform child in Container.transform) // add the child layer objects to the list
            {
                SharkpartObject o = new SharkpartObject();
                o.transform = child;
                o.gameObject = child.gameObject;
                o.renderer = o.gameObject.GetComponent<SpriteRenderer>();
                l.Add(o);
            }

            return l;
        }

        /// <summary>
        /// Returns the container's direct children as plain GameObjects, without wrappers.
        /// </summary>
        public List<GameObject> GetGameObjectsList(string gameObjectContainerName)
        {
            List<GameObject> l = new List<GameObject>();

            GameObject Container = GameObject.Find(gameObjectContainerName); // object should be an empty container
            if (Container == null)
            {
                Debug.Log("GetGameObjectsList could not find container named " + gameObjectContainerName);
                return l;
            }

            foreach (Transform child in Container.transform) // add the child layer objects to the list
            {
                l.Add(child.gameObject);
            }

            return l;
        }

        /// <summary>
        /// Uses the same subtree walk and filters as the enemy query. The five treasure tags map
        /// onto CollectibleType, and this method never assigns Undefined.
        /// </summary>
        public List<CollectibleObject> GetCollectibleObjectsList(string ContainerName)
        {
            List<CollectibleObject> l = new List<CollectibleObject>();

            GameObject Container = GameObject.Find(ContainerName); // object should be an empty container
            if (Container == null)
                return l;

            // Get reference to all collectibles nested within the container
            foreach (Transform child in Container.GetComponentsInChildren<Transform>(true))
            {
                if (child.transform.parent != null && child.transform.parent.gameObject.activeSelf == true &&
                    child.tag.ToLower() != "container") // add the child layer objects to the list
                {
                    CollectibleObject o = new CollectibleObject();
                    o.transform = child;
                    o.gameObject = child.gameObject;
                    o.TransformID = child.GetInstanceID();
                    o.renderer = o.gameObject.GetComponent<SpriteRenderer>();
                    switch (child.gameObject.tag)
                    {
                        case "Chalice":
                            o.eType = Enums.CollectibleType.Chalice;
                            l.Add(o);
                            break;
                        case "Necklace":
                            o.eType = Enums.CollectibleType.Necklace;
                            l.Add(o);
                            break;
                        case "Crown":
                            o.eType = Enums.CollectibleType.Crown;
                            l.Add(o);
                            break;
                        case "GoldPile":
                            o.eType = Enums.CollectibleType.GoldPile;
                            l.Add(o);
                            break;
                        case "Key":
                            o.eType = Enums.CollectibleType.Key;
                            l.Add(o);
                            break;
                    }
                }
            }

            return l;
        }

        /// <summary>
        /// Uses the same subtree walk and filters as the enemy query. It recognises three spawner
        /// tags, so this method never produces EnemySpawnerType.Undefined.
        /// </summary>
        public List<EnemySpawnerObject> GetEnemySpawnerObjectsList(string ContainerName)
        {
            List<EnemySpawnerObject> l = new List<EnemySpawnerObject>();

            GameObject Container = GameObject.Find(ContainerName); // object should be an empty container
            if (Container == null)
                return l;

                // Get reference to all enemy spawners nested within the spawner container
            foreach (Transform child in Container.GetComponentsInChildren<Transform>(true))
            {
                if (child.transform.parent != null && child.transform.parent.gameObject.activeSelf == true &&
                    child.tag.ToLower() != "container") // add the child layer objects to the list
                {
                    EnemySpawnerObject o = new EnemySpawnerObject();
                    o.transform = child;
                    o.gameObject = child.gameObject;
                    o.TransformID = child.GetInstanceID();
                    o.renderer = o.gameObject.GetComponent<SpriteRenderer>();

                    // create the enemy spawner type
                    switch (child.gameObject.tag)
                    {
                        case "EnemySpawnerNormal":
                            o.eType = Enums.EnemySpawnerType.normal;
                            l.Add(o);
                            break;
                        case "EnemySpawnerSlow":
                            o.eType = Enums.EnemySpawnerType.slowtough;
                            l.Add(o);
                            break;
                        case "EnemySpawnerFast":
                            o.eType = Enums.EnemySpawnerType.fastweak;
                            l.Add(o);
                            break;
                    }
                }
            }

            return l;
        }

    }
}
