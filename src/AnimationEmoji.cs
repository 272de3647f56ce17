/*
 * Plain value record of an emoji index, time delta, play index and vertex start index.
 */
using UnityEngine;

public struct AnimationEmoji
{
	public int emojiIndex;
	public float timeDelta;
	public int playEmojiIndex;
	public int vertextStartIndex;
}
