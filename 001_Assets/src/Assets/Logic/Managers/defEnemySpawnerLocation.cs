/*
 * Pairs an enemy spawner type with a 2D position and a flag for whether it is available.
 */
using System;
using UnityEngine;

using Assets.Logic.Enums;

namespace Assets.Logic.Managers
{
    struct defEnemySpawnerLocation
    {
        public EnemySpawnerType eType;
        public Vector2 v2Position;
        public Boolean isAvailable;
    };
}
