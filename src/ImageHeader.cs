/// <summary>
/// A mutable value type that groups four header fields, with no logic.
/// </summary>
struct ImageHeader
{
    public short Magic;
    public short Version;
    public int HeaderSize;
    public int SectionCount;
}
