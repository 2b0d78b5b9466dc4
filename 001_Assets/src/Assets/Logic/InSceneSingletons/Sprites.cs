using UnityEngine;

namespace Assets.Logic.InSceneSingletons
{
    /// <summary>
    /// Holds the sprite arrays set in the Unity editor; the managers index them through
    /// SingleInstance.
    /// </summary>
    public class Sprites : MonoBehaviour
    {
        private static Sprites singleInstance = null;
        //----------------------------------------------------- Variables visible in unity editor
        /// <summary>
        /// Digits 0 to 9 for the score, time and level displays
        /// </summary>
        public Sprite[] ScoreDigits;
        /// <summary>
        /// Three frames of the arrow, used by the menu cursor and the unlocked exit
        /// </summary>
        public Sprite[] ExitArrow;
        /// <summary>
        /// The player: 0 when spawning, 1 and 2 walking
        /// </summary>
        public Sprite[] Player;
        public Sprite[] PlayerDeath;
        /// <summary>
        /// The player's shot: frames of its flight, 1 and 0 also its impact
        /// </summary>
        public Sprite[] PlayerMagicMissile;
        /// <summary>
        /// Two walking frames for each enemy type
        /// </summary>
        public Sprite[] EnemyNormal;
        public Sprite[] EnemySlow;
        public Sprite[] EnemyFast;
        public Sprite[] EnemyLevelGuardian;
        public Sprite[] EnemyDeath;
        /// <summary>
        /// Four frames for each spawner type in turn, then 12 to 15 for its hit and death
        /// </summary>
        public Sprite[] EnemySpawner;

        //--------------------------------------------------------------------------
        void Awake()
        {
            singleInstance = this;
        }

        /// <summary>
        /// Null until a Sprites has woken in the scene.
        /// </summary>
        public static Sprites SingleInstance
        {
            get { return singleInstance; }
        }
    }
}
