using UnityEngine;
using Assets.Logic.Enums;


namespace Assets.Logic.GameObjects
{
    /// <summary>
    /// Plain data holder for one shark part with its own colour and motion.
    /// </summary>
    public class SharkpartObject
    {
        public GameObject gameObject;
        public Transform transform;
        public SpriteRenderer renderer;
        public Vector2 v2Position;
        public Vector2 v2Velocity;
        public SharkpartStateType eState;

        public Color oColor;
    }
}
