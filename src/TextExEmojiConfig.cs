/*
 * Serializable pairing, so Unity can store it, of a TextExEmoji target with its list of
 * EmojiSymbol entries.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public struct TextExEmojiConfig
{
	public TextExEmoji target;
	public List<EmojiSymbol> emojiList;
}
