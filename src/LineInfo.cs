using UnityEngine;

/// <summary>
/// Per-line measurements, likely used to size a line to its tallest emoji or text.
/// </summary>
public struct LineInfo
{
	public int maxEmojiHeight;
	public int maxTextHeight;
	public bool hasBold;
}
