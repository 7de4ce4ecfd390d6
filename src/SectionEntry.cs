/*
 * Holds one section's kind, id, count, offset and size, plus the FixupEntry list it owns. Items is
 * readonly, so the list object is never replaced, only filled.
 */
using System.Collections.Generic;

sealed class SectionEntry
{
    public SectionKind GetKind()
    {
        return this.kind;
    }

    public void SetKind( SectionKind kind )
    {
        this.kind = kind;
    }

    public void SetId( int id )
    {
        this.id = id;
    }

    public int Count;
    public int Offset;
    public int Size;
    public readonly List< FixupEntry > Items = new List< FixupEntry >();
    private SectionKind kind;
    private int id;
}
