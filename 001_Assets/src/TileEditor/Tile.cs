/*
 * A MonoBehaviour that carries a tile's collision type, with the field hidden from the Inspector.
 */
using UnityEngine;

namespace TileEditor
{
    public class Tile : MonoBehaviour
    {
        [HideInInspector]
        public CollisionType Collision;
    }
}
