/*
 * Record of a url with its vertex and url indices and the bottom-left and top-right corners of its
 * rectangle.
 */
using UnityEngine;

public struct UrlRegion
{
	public string url;
	public int verticeIndex;
	public int urlIndex;
	public Vector2 bottomLeft;
	public Vector2 topRight;
}
