using UnityEngine;
using Assets.Logic.Enums;


namespace Assets.Logic.GameObjects
{
    /// <summary>
    /// Plain data holder for the level text sprite and its colour.
    /// </summary>
    public class LevelTextObject
    {
        public GameObject gameObject;
        public SpriteRenderer renderer;
        public Color color;
    }
}
