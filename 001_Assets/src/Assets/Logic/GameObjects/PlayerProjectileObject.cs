using UnityEngine;
using Assets.Logic.Enums;


namespace Assets.Logic.GameObjects
{
    /// <summary>
    /// Plain data holder for one player shot; v2Scale is kept apart from v2Size.
    /// </summary>
    public class PlayerProjectileObject
    {
        public GameObject gameObject;
        public Transform transform;
        public SpriteRenderer renderer;
        public ProjectileType eType;
        public ProjectileStateType eState;
        public Vector2 v2Position;
        public Vector2 v2Velocity;
        public Vector2 v2Size;
        public float frame;
        public Vector2 v2Scale;
    }
}
