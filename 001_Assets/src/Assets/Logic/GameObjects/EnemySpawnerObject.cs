using UnityEngine;
using Assets.Logic.Enums;


namespace Assets.Logic.GameObjects
{
    /// <summary>
    /// Plain data holder for one enemy spawner; eLastState keeps the previous state, and
    /// animCycleCount counts completed animation loops.
    /// </summary>
    public class EnemySpawnerObject
    {
        public GameObject gameObject;
        public Transform transform;
        public int TransformID;
        public SpriteRenderer renderer;
        public EnemySpawnerStateType eState;
        public EnemySpawnerStateType eLastState;
        public EnemySpawnerType eType;
        public Vector2 v2Size;
        public Vector2 v2Position;
        public float stateTimer;
        public float frame;
        public int animCycleCount;
        public int health;
    }
}
