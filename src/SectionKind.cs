/// <summary>
/// Numeric section type codes with gaps between them, so a number read from data may match no
/// member.
/// </summary>
enum SectionKind
{
    Cursor = 1,
    Bitmap = 2,
    Menu = 4,
    Dialog = 5,
    StringTable = 6,
    Font = 8,
    Accelerator = 9,
    RCData = 10,
    CursorGroup = 12,
    GroupIcon = 14,
    Version = 16,
    PluginandVxd = 19,
    Animated_Icon = 22,
    Manifest = 24,
    FreeqResourceTable = 100,
    Aseq = 101,
    Plugin = 102,
    f_ResourceTable = 103,
    CursorFromGroup = 104
}
