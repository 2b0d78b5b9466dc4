using UnityEngine;
using Assets.Logic.Enums;


namespace Assets.Logic.GameObjects
{
    /// <summary>
    /// Plain data holder for the player; v2NewPosition holds the computed position before it is
    /// applied, and dyingCycleCount counts loops of the dying animation.
    /// </summary>
    public class PlayerObject
    {
        public GameObject gameObject;
        public Transform transform;
        public SpriteRenderer renderer;
        public PlayerStateType eState;
        public FacingType eFacing;
        public Vector2 v2Position;
        public Vector2 v2Velocity;
        public Vector2 v2NewPosition;
        public ProjectileType eCurProjectileType;
        public Vector2 v2Size;
        public float frame;
        public int health;
        public float invincibleTimer;
        public int invincibleFlashCount;
        public float attackTimer;
        public int dyingCycleCount;
    }
}
