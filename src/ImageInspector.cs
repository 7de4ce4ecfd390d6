/*
 * Inspects a binary image file in two passes. ReadHeader checks a fixed 56-byte header and loads
 * the 20-byte section table that follows it. It accepts the file only if at least one section has
 * one of the listed kinds. Load then reads the whole file into data, and ParseSections walks the
 * fixup entries of StringTable sections. Following the FeatureFlags, it moves past child records
 * or adds names to the names list. Any exception during Load is swallowed, so a bad file just
 * leaves whatever sections and names were gathered up to that point.
 */
using System;
using System.Collections.Generic;
using System.IO;

sealed class ImageInspector
{
    public ImageInspector( FileInfo file)
    {
        this.file = file;
    }

    /// <summary>
    /// The header is read first, so the whole file is only read into memory once the header and
    /// section table are accepted.
    /// </summary>
    public void Load()
    {
        try
        {
            if(!this.ReadHeader())
            {
                return;
            }

            this.data = File.ReadAllBytes(this.file.FullName);

            this.ParseSections();
        }
        catch(Exception)
        {
        }
    }

    public FeatureFlags GetFeatures()
    {
        return this.features;
    }

    public void SetFeatures( FeatureFlags options )
    {
        this.features = options;
    }

    public IList< string > GetNames()
    {
        return this.names;
    }

    private bool ReadHeader()
    {
        bool success = false;

        using(FileStream fs = File.OpenRead(this.file.FullName))
        {
            // 56 bytes matches the required HeaderSize. The fields are read in platform byte order
            // through BitConverter.
            byte[] buffer = new byte[ 56 ];

            fs.Read(buffer, 0, 56);

            this.header.Magic = BitConverter.ToInt16( buffer, 0 );

            if (this.header.Magic != 513)
            {
                return(success);
            }

            this.header.Version = BitConverter.ToInt16( buffer, 2 );

            if (this.header.Version != 6546)
            {
                return(success);
            }

            this.header.HeaderSize = BitConverter.ToInt32( buffer, 4 );

            if (this.header.HeaderSize != 56)
            {
                return(success);
            }

            this.header.SectionCount =  BitConverter.ToInt32( buffer, 20 );

            // Rejects counts the file cannot hold: a 156-byte file allows at most (156 - 56) / 20
            // = 5 entries.
            if (this.header.SectionCount < 0 || this.header.SectionCount > (fs.Length - 56) / 20)
            {
                return(success);
            }

            // Each entry holds five Int32 values in order: kind, id, count, offset and size.
            int bytesToRead = 20 * this.header.SectionCount;
            byte[] block = new byte[ bytesToRead ];

            fs.Read(block, 0, bytesToRead );

            int offset = 0;

            for( int i = 0; i < this.header.SectionCount; i++ )
            {
                SectionEntry entry = new SectionEntry();
                entry.SetKind( ( SectionKind ) BitConverter.ToInt32( block, offset ) );
                entry.SetId( BitConverter.ToInt32( block, offset + 4 ) );
                entry.Count = BitConverter.ToInt32( block, offset + 8 );
                entry.Offset = BitConverter.ToInt32( block, offset + 12 );
                entry.Size = BitConverter.ToInt32( block, offset + 16 );
                this.sections.Add( entry );

                offset += 20;
            }

            // Returns true at the first section whose kind is in the list. A table with no such
            // kind falls through to false.
            foreach( var section in sections )
            {
                switch( section.GetKind() )
                {
                    case SectionKind.Dialog:
                    case SectionKind.Bitmap:
                    case SectionKind.FreeqResourceTable:
                    case SectionKind.Font:
                    case SectionKind.Aseq:
                    case SectionKind.CursorGroup:
                    case SectionKind.GroupIcon:
                    case SectionKind.Menu:
                    case SectionKind.Plugin:
                    case SectionKind.Animated_Icon:
                    case SectionKind.Accelerator:
                    case SectionKind.f_ResourceTable:
                        success = true;
                    return( success );
                }
            }

            success = false;
        }

        return success;
    }

    void ParseSections()
    {
        // Only StringTable sections are handed to ParseTable.
        for(int i = 0; i < this.header.SectionCount; i++)
        {
            var fileEntry = this.sections[i];

            if( fileEntry.GetKind() == SectionKind.StringTable )
            {
                this.ParseTable( fileEntry );
            }
        }
     }

    void ParseTable( SectionEntry fileEntry )
    {
        // Entries are 16 bytes each and start at the section's Offset. With Offset 200, the third
        // entry begins at 232.
        int offset = fileEntry.Offset;

        for(int i = 0; i < fileEntry.Count; ++i)
        {
            FixupEntry entry = new FixupEntry();

            entry.Id = BitConverter.ToInt32( this.data, offset );
            entry.ChildCount = BitConverter.ToInt32( this.data, offset + 4 );
            entry.ChildOffset = BitConverter.ToInt32( this.data, offset + 8 );
            entry.DataSize = BitConverter.ToInt32( this.data, offset + 12 );

            offset += 16;

            // Child records are located through the entry's own ChildOffset, apart from the entry
            // cursor. The helpers advance this copy by ref.
            int childOffset = entry.ChildOffset;

            this.ParseChildren(fileEntry, entry, ref childOffset);

            fileEntry.Items.Add( entry );
        }
    }

    /// <summary>
    /// Each case, when its feature flag allows, moves childOffset past ChildCount child records of
    /// that kind.
    /// </summary>
    void ParseChildren( SectionEntry fileEntry, FixupEntry entry, ref int childOffset )
    {
        switch( fileEntry.GetKind() )
        {
        case SectionKind.Bitmap:
            {
               if( this.GetFeatures().GetAll() || this.GetFeatures().GetBitmaps())
                {
                    for(int j = 0; j < entry.ChildCount; j++)
                    {
                        childOffset = this.SkipBitmap( childOffset );
                    }
                }
            }
        break;

        case SectionKind.Dialog:
            {
               if( this.GetFeatures().GetAll() )
                {
                    for(int j = 0; j < entry.ChildCount; j++)
                    {
                        childOffset = this.SkipDialog( childOffset );
                    }
                }
            }
        break;

        case SectionKind.FreeqResourceTable:
            {
               if(this.GetFeatures().GetAll() || this.GetFeatures().GetResourceTables())
                {
                    for( int j = 0; j < entry.ChildCount; ++j )
                    {
                        // These records have a 32-bit length at byte 2 that counts from the
                        // record's start. A record at 300 with length 40 moves the cursor to 340.
                        childOffset += BitConverter.ToInt32(this.data, childOffset + 2);
                    }
                }
            }
            break;

        case SectionKind.Font:
            {
                if(this.GetFeatures().GetAll() || this.GetFeatures().GetFonts())
                {
                    for( int j = 0; j < entry.ChildCount; ++j )
                    {
                        childOffset += BitConverter.ToInt32(this.data, childOffset + 2);
                    }
                }
            }
            break;

        case SectionKind.CursorGroup:
            {
               if(this.GetFeatures().GetAll() || this.GetFeatures().GetResources())
                {
                    for( int j = 0; j < entry.ChildCount; ++j )
                    {
                        childOffset += BitConverter.ToInt32(this.data, childOffset + 2);
                    }
                }
            }
            break;


        case SectionKind.Menu:
            {
               if( this.GetFeatures().GetMenus() )
                {
                    for(int j = 0; j < entry.ChildCount; j++)
                    {
                        childOffset = this.SkipMenuItem(childOffset);
                    }
                }
            }
        break;

        case SectionKind.StringTable:
            {
               if( this.GetFeatures().GetAll() || this.GetFeatures().GetStrings())
                {
                   // Names are collected here, and the cursor moves to where the reader stopped.
                   childOffset = this.ReadStrings( childOffset );
                }
            }
            break;

        case SectionKind.Cursor:
            {
                for(int j = 0; j < entry.ChildCount; j++)
                {
                    // These are fixed 12-byte records, so a ChildCount of 3 moves the cursor 36
                    // bytes.
                    childOffset += 12;
                }
            }
            break;

        case SectionKind.CursorFromGroup:
            {
                for(int j = 0; j < entry.ChildCount; j++)
                {
                    childOffset += 12;
                }
            }
            break;

        case SectionKind.GroupIcon:
        case SectionKind.RCData:
        case SectionKind.Version:
        case SectionKind.Manifest:
        case SectionKind.PluginandVxd:
        case SectionKind.Animated_Icon:
            // These kinds leave childOffset unchanged.
            break;

            case SectionKind.Plugin:
            {
                if( this.GetFeatures().GetPlugins() )
                {
                    // The plugin data is skipped as one block of DataSize bytes.
                    childOffset += entry.DataSize;
                }
            }
        break;


        case SectionKind.Accelerator:
            {
                if( this.GetFeatures().GetAccelerators() )
                {
                    for(int j = 0; j < entry.ChildCount; j++)
                    {
                        // These are fixed 20-byte records.
                        childOffset += 20;
                    }
                }
            }
        break;
        }

    }

    /// <summary>
    /// Names are appended in read order to the shared list. Duplicates and names from earlier
    /// tables are kept.
    /// </summary>
    int ReadStrings( int childOffset )
    {
        NameListReader stringReader = new NameListReader( this.data, childOffset );

        foreach(string name in stringReader.ReadNames())
        {
            this.GetNames().Add(name);
        }

        childOffset = stringReader.GetOffset();

        return childOffset;
    }

    /// <summary>
    /// Type 14 or 5 does not advance the cursor, and type 18 advances by its own size. Any other
    /// type may carry a trailing block, which is added to the size.
    /// </summary>
    int SkipMenuItem( int childOffset )
    {
        short type = BitConverter.ToInt16(this.data, childOffset);
        // The 16-bit size is sign-extended to int.
        int size = BitConverter.ToInt16(this.data, childOffset + 2);
        short extraSize;

        if ((type == 14) || (type == 5))
        {
            return childOffset;
        }
        if (type == 18)
        {
            childOffset += size;
            return childOffset;
        }

        int position = childOffset + size;

        // Reading the marker needs at least two bytes past the item.
        if( this.data.Length - position > 1 )
        {
            short marker = BitConverter.ToInt16(this.data, position);

            if( (marker == 4096) || ( marker == 4098 ) )
            {
                position += 4;
                extraSize = BitConverter.ToInt16(this.data, position + 2);

                position += extraSize;

                marker = BitConverter.ToInt16(this.data, position);

                short len = 0;
                if ((marker == 4097) || (marker == 4099))
                {
                    len = BitConverter.ToInt16(this.data, position + 2);
                }
                // With a size of 10, an extraSize of 8 and a len of 6, the cursor advances 28
                // bytes.
                size += 4 + extraSize + len;
            }
        }

        childOffset += size;
        return childOffset;
    }

    int SkipBitmap( int childOffset )
    {
         // The same 32-bit length at byte 2 as the size-prefixed records in ParseChildren.
         int size = BitConverter.ToInt32(this.data, childOffset + 2);
         childOffset += size;

         return childOffset;

    }


    int SkipDialog( int childOffset )
    {
        int size = BitConverter.ToInt32(this.data, childOffset + 2);
        childOffset += size;

        return childOffset;
    }

    /// <summary>
    /// Filled by ReadHeader in table order. ParseSections indexes it with the same SectionCount.
    /// </summary>
    private readonly List< SectionEntry > sections = new List< SectionEntry >();
    private ImageHeader header;
    private byte[] data = null;
    private readonly FileInfo file;
    /// <summary>
    /// Starts as new FeatureFlags(true). To change which child records are processed, call
    /// SetFeatures before Load.
    /// </summary>
    private FeatureFlags features = new FeatureFlags( true );
    /// <summary>
    /// Grows with every string table read and is returned directly by GetNames.
    /// </summary>
    private readonly IList< string > names = new List< string >();
}
