using UnityEngine;
using Assets.Logic.Enums;


namespace Assets.Logic.GameObjects
{
    /// <summary>
    /// Plain data holder for one arrow sprite; the game logic drives its state and frame.
    /// </summary>
    public class ArrowObject
    {
        public GameObject gameObject;
        public Transform transform;
        public SpriteRenderer renderer;
        public ArrowStateType eState;
        public float frame;
    }
}
