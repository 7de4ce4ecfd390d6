/// <summary>
/// A mutable record of four public int fields, with no logic.
/// </summary>
sealed class FixupEntry
{
    public int Id;
    public int ChildCount;
    public int ChildOffset;
    public int DataSize;
}
