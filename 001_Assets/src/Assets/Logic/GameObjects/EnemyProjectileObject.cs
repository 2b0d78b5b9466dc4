using UnityEngine;
using Assets.Logic.Enums;

namespace Assets.Logic.GameObjects
{
    /// <summary>
    /// Plain data holder for one enemy shot, with its type, state, motion and size.
    /// </summary>
    public class EnemyProjectileObject
    {
        public GameObject gameObject;
        public Transform transform;
        public SpriteRenderer renderer;
        public ProjectileType eType;
        public ProjectileStateType eState;
        public Vector2 v2Position;
        public Vector2 v2Velocity;
        public Vector2 v2Size;
    }
}
