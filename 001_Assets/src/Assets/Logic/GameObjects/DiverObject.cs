using UnityEngine;
using Assets.Logic.Enums;


namespace Assets.Logic.GameObjects
{
    /// <summary>
    /// Plain data holder for one diver; dangerTransformID refers to another object by transform ID.
    /// </summary>
    public class DiverObject
    {
        public GameObject gameObject;
        public Transform transform;
        public int TransformID;
        public SpriteRenderer renderer;
        public DiverStateType eState;
        public FacingType eFacing;
        public Vector2 v2Position;
        public Vector2 v2Velocity;
        public Vector2 v2Size;
        public float stateTimer;
        public float frame;
        public int health;
        public int dangerTransformID;
    }
}
