using UnityEngine;
using Assets.Logic.Enums;


namespace Assets.Logic.GameObjects
{
    /// <summary>
    /// Plain data holder for one particle; velocity is 3D, unlike the other objects.
    /// </summary>
    public class ParticleObject
    {
        public GameObject gameObject;
        public Transform transform;
        public SpriteRenderer renderer;
        public ParticleType eType;
        public Color color;
        public ParticleStateType eState;
        public Vector3 v3Velocity;
    }
}
