using UnityEngine;
using Assets.Logic.Enums;


namespace Assets.Logic.GameObjects
{
    /// <summary>
    /// Plain data holder for one decoration, with its own colour, movement and timers.
    /// </summary>
    public class DecorativeObject
    {
        public GameObject gameObject;
        public Transform transform;
        public int TransformID;
        public SpriteRenderer renderer;
        public Color color;
        public DecorationType eType;
        public DecorationStateType eState;
        public Vector2 v2Position;
        public Vector2 v2Velocity;
        public float stateTimer;
        public float frame;
    }
}
