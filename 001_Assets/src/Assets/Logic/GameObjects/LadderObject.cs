using UnityEngine;
using Assets.Logic.Enums;


namespace Assets.Logic.GameObjects
{
    /// <summary>
    /// Plain data holder for one ladder sprite with its position and animation frame.
    /// </summary>
    public class LadderObject
    {
        public GameObject gameObject;
        public Transform transform;
        public SpriteRenderer renderer;
        public Vector2 v2Position;
        public float frame;
    }
}
