using Assets.Logic.Enums;
using Assets.Logic.InSceneSingletons;
using SpriteTile;
using UnityEngine;

namespace Assets.Logic.Utility
{
    /// <summary>
    /// Class to help coordinate with the underlying tileset map.
    /// 
    /// Uses the Singleton pattern.
    /// </summary>
    public class MapHelper
    {
        /// <summary>
        /// An attemnpt to reverse engineer the 'encoding' of the tilemap from the game so it can be used in the level text files 
        /// </summary>
        private enum TileType
        {
            /// <summary>
            /// Base-layer tile indices: 0 is walkable floor, and 4 is drawn over the exit marker to
            /// show the door closed.
            /// </summary>
            Floor = 0,
            ExitDoor = 4
        }

        /// <summary>
        /// An attemnpt to reverse engineer the 'encoding' of the tilemap from the game so it can be used in the level text files 
        /// </summary>
        private enum TileMarkerType
        {
            /// <summary>
            /// Active-layer marker indices. Treasures and spawners share numbers 0 to 6 on the same
            /// layer, so which getter is called decides how a cell is read.
            /// </summary>
            Treasure_GoldPile = 0,          // + 'Item'
            Treasure_Chalice = 1,           // + 'Item'
            Treasure_Crown = 2,             // + 'Item'
            Treasure_Necklace = 3,          // + 'Item'
            EnemySpawner_Normal = 4,        // + 'Spawner'
            EnemySpawner_Slow = 5,          // + 'Spawner'
            EnemySpawner_Fast = 6,          // + 'Spawner'
            Door_Entrance = 8,              // + Marker
            Door_Exit = 9,                  // + Marker
            Key = 10
        }

        /// <summary>
        /// BaseLayer holds walls and floor used for movement; ActiveLayer holds the markers read by
        /// the getters.
        /// </summary>
        private const int BaseLayer = 0;
        private const int ActiveLayer = 1;

        private static MapHelper singleInstance;
        private Configuration oConfig;

        private Int2 i2TilePos;
        private TileInfo oTile;
        /// <summary>
        /// Row offset of the current level inside one tall shared map, in tiles; every tile lookup
        /// adds it to y.
        /// </summary>
        private int curYOffset = 0;

        /// <summary>
        /// One cell per tile of a level, indexed row * TileColsPerLevel + col; 0 means empty.
        /// </summary>
        private int[] oActiveCollectiblesMap;

        /// <summary>
        /// Not to be used, only used for Singleton implementation. Use SingleInstance instead.
        /// </summary>
        public MapHelper()
        {

        }

        /// <summary>
        /// Reset function to reset the whole map for a new play. Called at the beginning of each level load.
        /// </summary>
        /// <param name="curLevel">The current level number, referenced in the config file</param>
        public void Reset(int curLevel)
        {
            oConfig = Configuration.SingleInstance;

            // Each map slot is 12 tile rows tall, so map slot 2 starts at row 24.
            curYOffset = oConfig.MapForLevel[curLevel] * 12;

            // The layer is shifted down 120 units per map slot, which matches 12 rows of 10 units,
            // so level-local world positions line up with the shown map. The 2.0 offset is applied
            // on both axes.
            Tile.SetLayerPosition(new Vector2(2.0f, oConfig.MapForLevel[curLevel] * -120.0f + 2.0f));

            // Allocated once and reused across levels, so its size comes from the config at the
            // first Reset.
            if(oActiveCollectiblesMap==null)
            {
                oActiveCollectiblesMap = new int[oConfig.TileRowsPerLevel * oConfig.TileColsPerLevel];
            }

            //lock exit door at the beginning
            LockExitDoor();

            //Clear up all collectibles from the Collectible Map
            for (int i = 0; i < oActiveCollectiblesMap.Length; i++)
            {
                oActiveCollectiblesMap[i] = 0;
            }
        }

        /// <summary>
        /// Query function to see if something is in one of the cells that speficies a collectible
        /// </summary>
        /// <param name="tileXPos">Coordinate of the Tile</param>
        /// <param name="tileYPos">Coordinate of the Tile</param>
        /// <returns>Returns the description of which collectible it is</returns>
        public CollectibleType GetCollectibleTypeFromTileID(int tileXPos, int tileYPos)
        {
            i2TilePos.x = tileXPos;
            // Tile y is level-local, so the level's row offset is added before reading the shared
            // map.
            i2TilePos.y = curYOffset + tileYPos;
            oTile = Tile.GetTile(i2TilePos, ActiveLayer);

            // Every marker value not matched here, including spawners and doors, returns
            // Undefined.
            if (oTile.tile == (int)TileMarkerType.Treasure_GoldPile)
            {
                return CollectibleType.GoldPile;
            }
            else if (oTile.tile == (int)TileMarkerType.Treasure_Chalice)
            {
                return CollectibleType.Chalice;
            }
            else if (oTile.tile == (int)TileMarkerType.Treasure_Crown)
            {
                return CollectibleType.Crown;
            }
            else if (oTile.tile == (int)TileMarkerType.Treasure_Necklace)
            {
                return CollectibleType.Necklace;
            }
            else if (oTile.tile == (int)TileMarkerType.Key)
            {
                return CollectibleType.Key;
            }

            return CollectibleType.Undefined;
        }

        /// <summary>
        /// Query function to see if something is in one of the cells that speficies an enemy spawner
        /// </summary>
        /// <param name="tileXPos">Coordinate of the Tile</param>
        /// <param name="tileYPos">Coordinate of the Tile</param>
        /// <returns>Returns the description of which enemy spawner it is</returns>
        public EnemySpawnerType GetEnemySpawnerTypeFromTileID(int tileXPos, int tileYPos)
        {
            i2TilePos.x = tileXPos;
            i2TilePos.y = curYOffset + tileYPos;
            oTile = Tile.GetTile(i2TilePos, ActiveLayer);

            if (oTile.tile == (int)TileMarkerType.EnemySpawner_Normal)
            {
                return EnemySpawnerType.normal;
            }
            else if (oTile.tile == (int)TileMarkerType.EnemySpawner_Slow)
            {
                return EnemySpawnerType.slowtough;
            }
            else if (oTile.tile == (int)TileMarkerType.EnemySpawner_Fast)
            {
                return EnemySpawnerType.fastweak;
            }

            return EnemySpawnerType.Undefined;
        }

        /// <summary>
        /// Query function to see if cell is the Entrance, so the Player can be positioned accordingly
        /// </summary>
        /// <param name="tileXPos">Coordinate of the Tile</param>
        /// <param name="tileYPos">Coordinate of the Tile</param>
        /// <returns>Answer if it is the Entrance or not</returns>
        public bool CellIsStartingDoor(int tileXPos, int tileYPos)
        {
            i2TilePos.x = tileXPos;
            i2TilePos.y = curYOffset + tileYPos;
            oTile = Tile.GetTile(i2TilePos, ActiveLayer);

            if (oTile.tile == (int)TileMarkerType.Door_Entrance)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Function to clear up the whole Collectible map at once
        /// Left-over from previous non-hard-coded test
        /// </summary>
        public void CollectibleMapClearAll()
        {

        }

        /// <summary>
        /// Function to put down a Collectible transformation id into a PlayerPosition based simple data structure
        /// </summary>
        /// <param name="v2Position">The Position where the Collectible will be placed in the map</param>
        /// <param name="TransformID">The ID to link the Collectible in the Collectible Map</param>
        public void CollectibleMapPutCollectibleTransformID(Vector2 v2Position, int TransformID)
        {

            // A tile is 12 world units wide and 10 tall; position (30,25) maps to tile (2,2).
            // Integer truncation rounds negative coordinates toward zero.
            int tilePosX = ((int)v2Position.x) / 12;
            int tilePosY = ((int)v2Position.y) / 10;

            // This has no bounds check: a position outside the level makes the index out of range
            // and throws.
            int actualTileID = (tilePosY * oConfig.TileColsPerLevel) + tilePosX;

            oActiveCollectiblesMap[actualTileID] = TransformID;
        }

        /// <summary>
        /// Function to get the Transformation ID of the Collectible Object
        /// </summary>
        /// <param name="v2Position">Place to query where the player is, or some other Gameobject</param>
        /// <returns>Returns a Transformation ID from the Collectible, 0 if no Collectibles in the array</returns>
        public int CollectibleMapGetCollectibleTransformID(Vector2 v2Position)
        {

            int tilePosX = ((int)v2Position.x) / 12;
            int tilePosY = ((int)v2Position.y) / 10;

            int actualTileID = (tilePosY * oConfig.TileColsPerLevel) + tilePosX;

            return oActiveCollectiblesMap[actualTileID];
        }

        /// <summary>
        /// Function to erase a Collectible from the map when the object is acquired by the player
        /// </summary>
        /// <param name="TransformID">Transformation ID from the collectible</param>
        public void CollectibleMapRemoveTransformID(int TransformID)
        {
            // Every cell holding this ID is cleared, so one collectible registered on several
            // tiles is removed everywhere. Passing 0 has no effect, because 0 cells are already
            // empty.
            for (int i = 0; i < oActiveCollectiblesMap.Length; i++)
            {
                if (oActiveCollectiblesMap[i] == TransformID)
                {
                    oActiveCollectiblesMap[i] = 0;
                }
            }
        }

        /// <summary>
        /// Function to query if a position on the map can be moved to
        /// </summary>
        /// <param name="v2Position">Position to move to</param>
        /// <returns>Bool telling if the requested space is available</returns>
        public bool CanMoveTo(Vector2 v2Position)
        {
            i2TilePos.x = ((int)v2Position.x) / 12;
            i2TilePos.y = curYOffset + (((int)v2Position.y) / 10);

            // Columns past the right edge would read into neighbouring map data, so they are
            // rejected. Rows and negative values are not checked here.
            if (i2TilePos.x >= oConfig.TileColsPerLevel)
            {
                return false;
            }

            oTile = Tile.GetTile(i2TilePos, BaseLayer);

            // Only floor tile 0 is walkable, so the closed exit door (tile 4) blocks movement.
            if (oTile.tile == (int)TileType.Floor)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Function to lock the Exit Door
        /// </summary>
        public void LockExitDoor()
        {
            bool bExitDoorFound = false;

            // Only the first exit marker found, scanning rows then columns, is closed; both loops
            // are left at once.
            for (int i = 0; i < oConfig.TileRowsPerLevel; i++)
            {
                i2TilePos.y = curYOffset + i;
                for (int j = 0; j < oConfig.TileColsPerLevel; j++)
                {
                    i2TilePos.x = j;

                    oTile = Tile.GetTile(i2TilePos, ActiveLayer);

                    if (oTile.tile == (int)TileMarkerType.Door_Exit)
                    {
                        // The replacement tile is written with the plain level-local position and
                        // no layer argument, and it replaces the Door_Exit marker.
                        Tile.SetTile(i2TilePos, new TileInfo { set = 0, tile = (int)TileType.ExitDoor });

                        bExitDoorFound = true;
                        break;
                    }
                }
                if (bExitDoorFound)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Function to Open the Exit Door, and to query for its position
        /// </summary>
        /// <returns>Returns a position</returns>
        public Vector2 UnlockExitDoor()
        {
            Vector2 v2NearestDoorPosition = Vector2.zero;
            bool bExitDoorFound = false;

            for (int i = 0; i < oConfig.TileRowsPerLevel; i++)
            {
                i2TilePos.y = curYOffset + i;
                for (int j = 0; j < oConfig.TileColsPerLevel; j++)
                {
                    i2TilePos.x = j;

                    oTile = Tile.GetTile(i2TilePos, ActiveLayer);

                    if (oTile.tile == (int)TileMarkerType.Door_Exit)
                    {
                        // The door tile is set to floor here, with the same tile-position form as
                        // in LockExitDoor.
                        Tile.SetTile(i2TilePos, new TileInfo { set = 0, tile = (int)TileType.Floor });

                        // The position returned is the tile's corner in level-local world units,
                        // not its center. Column 3, row 5 gives (36,50).
                        v2NearestDoorPosition.x = j * 12.0f;
                        v2NearestDoorPosition.y = i * 10.0f;

                        bExitDoorFound = true;
                        break;
                    }
                }
                if (bExitDoorFound)
                {
                    break;
                }
            }

            // If no exit marker exists, (0,0) is returned, which cannot be told apart from a door
            // at tile (0,0).
            return v2NearestDoorPosition;
        }

        /// <summary>
        /// Function to check if Exit Door is in the given Position
        /// </summary>
        /// <param name="v2Position">Position to check</param>
        /// <returns>Answer if its the exit door or not</returns>
        public bool IsExitDoor(Vector2 v2Position)
        {
            // This divides before truncating, unlike CanMoveTo, so for example -5 becomes tile 0
            // here in both cases.
            i2TilePos.x = (int)(v2Position.x / 12.0f);
            i2TilePos.y = curYOffset + (int)(v2Position.y / 10.0f);

            // 21 is the last column index accepted. This is fixed here, while CanMoveTo uses
            // TileColsPerLevel.
            if (i2TilePos.x > 21)
            {
                return false;
            }

            oTile = Tile.GetTile(i2TilePos, ActiveLayer);

            // This checks for the exit marker, so it is still true while the door is locked, as
            // long as the marker tile remains.
            if (oTile.tile == (int)TileMarkerType.Door_Exit)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Singleton Instance property
        /// </summary>
        public static MapHelper SingleInstance
        {
            get
            {
                if (singleInstance == null)
                {
                    singleInstance = new MapHelper();
                }
                return singleInstance;
            }
        }
    }
}
