using UnityEngine;
using Assets.Logic.Enums;


namespace Assets.Logic.GameObjects
{
    /// <summary>
    /// Plain data holder for one collectible; TransformID identifies its transform, and stateTimer
    /// and frame drive its state and animation.
    /// </summary>
    public class CollectibleObject
    {
        public GameObject gameObject;
        public Transform transform;
        public int TransformID;
        public SpriteRenderer renderer;
        public CollectibleState eState;
        public CollectibleType eType;
        public Vector2 v2Position;
        public float stateTimer;
        public float frame;
        public FacingType eMoving;
        public Vector2 v2Velocity;
        public float angle;
    }
}
