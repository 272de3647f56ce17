/// <summary>
/// Contract for items that hold an untyped data object and an index, and can be selected or
/// deselected.
/// </summary>
public interface IDataRenderer
{
    object data { get; set; }
    int index { get; set; }
    void SetSelected(bool value);
}
