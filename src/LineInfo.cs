using UnityEngine;

/// <summary>
/// Per-line measurements: the heights of the tallest emoji and text on the line, and whether it
/// has bold text.
/// </summary>
public struct LineInfo
{
	public int maxEmojiHeight;
	public int maxTextHeight;
	public bool hasBold;
}
