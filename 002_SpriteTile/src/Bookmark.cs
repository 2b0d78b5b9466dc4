using UnityEngine;

namespace SpriteTile{
/// <summary>
/// A saved editor view: where it was scrolled to and how far zoomed, and whether it is set.
/// </summary>
[System.Serializable]
public struct Bookmark{
	public Vector2 scrollPos;
	public int zoom;
	public bool defined;
}
}
