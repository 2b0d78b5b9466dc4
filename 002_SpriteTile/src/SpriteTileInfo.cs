/*
 * A component that attaches a TileInfo value to a GameObject.
 */
using UnityEngine;

namespace SpriteTile{
public class SpriteTileInfo : MonoBehaviour {
	public TileInfo tileInfo;
}
}
