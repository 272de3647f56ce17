using UnityEngine.UI;

/// <summary>
/// Text that shows emoji; TextExEmojiConfig names it as its target.
/// </summary>
public class TextExEmoji : Text
{
}
