/// <summary>
/// One entry of a TextExEmojiConfig's emoji list.
/// </summary>
[System.Serializable]
public class EmojiSymbol
{
}
