using UnityEngine;
using Assets.Logic.Enums;


namespace Assets.Logic.GameObjects
{
    /// <summary>
    /// Plain data holder for one enemy; eLastState keeps the previous state so a change can be
    /// detected, and v2NewPosition holds the position computed before it is applied.
    /// </summary>
    public class EnemyObject
    {
        public GameObject gameObject;
        public Transform transform;
        public int TransformID;
        public SpriteRenderer renderer;
        public EnemyType eType;
        public EnemyStateType eState;
        public EnemyStateType eLastState;
        public FacingType eFacing;
        public Vector2 v2Position;
        public Vector2 v2NewPosition;
        public Vector2 v2BaseSpeed;
        public Vector2 v2Velocity;
        public Vector2 v2Size;
        public float frame;
        public int health;
        public int laneID;
        public float shootTimer;
        public int scoreValue;
        public TurnType eTurnTo;
        public float stateTimer;

        //Flash times
        public float invincibileTimer;
        /// <summary>
        /// Counts flashes shown while invincibileTimer runs.
        /// </summary>
        public int flashCounter;

        public bool isPhasing;
    }
}
