/*
 * Reads UTF-16 name lists out of a byte array, each made of an int count followed by
 * length-prefixed names. Its cursor advances as it reads, so GetOffset gives the position where
 * the next list starts.
 */
using System;
using System.Collections.Generic;
using System.Text;

sealed class NameListReader
{
    public NameListReader( byte[] data, int offset )
    {
        this.data = data;
        this.offset = offset;
    }

    public IList< string > ReadNames()
    {
        List< string > names = new List< string >();
        int count = BitConverter.ToInt32( this.data, this.offset );
        this.offset += 4;

        for( int i = 0; i < count; i++ )
        {
            // The prefix counts UTF-16 code units, so the byte size is double that: "Cancel" has a
            // prefix of 6 and takes 2 + 12 bytes.
            int size = BitConverter.ToInt16( this.data, this.offset ) * 2;
            names.Add( Encoding.Unicode.GetString( this.data, this.offset + 2, size ) );
            this.offset += 2 + size;
        }

        return names;
    }

    public int GetOffset()
    {
        return this.offset;
    }

    private readonly byte[] data;
    private int offset;
}
