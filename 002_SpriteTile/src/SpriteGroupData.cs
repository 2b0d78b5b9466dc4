/*
 * Holds a serializable list of SpriteGroup entries.
 */
using System.Collections.Generic;

namespace SpriteTile{
[System.Serializable]
public class SpriteGroupData{
	public List<SpriteGroup> spriteGroups;
}
}
