/*
 * Writes a small image to a temp file and loads it through ImageInspector. With magic 513 and all
 * features on, it expects the string-table names in order. With magic 512, or with features off,
 * it expects no names.
 */
using System.IO;
using System.Text;
using Xunit;

public class ImageInspectorTests
{
    // A Dialog section and a StringTable section whose two entries point at two name lists.
    static FileInfo WriteImage( short magic )
    {
        MemoryStream image = new MemoryStream();
        BinaryWriter w = new BinaryWriter( image );
        // The shorts, the 56 and the 12 zero bytes end at byte 20; the 2 there, matching the two
        // section records, and the 32 zero bytes bring the first record to byte 56.
        w.Write( magic ); w.Write( (short)6546 ); w.Write( 56 ); w.Write( new byte[ 12 ] );
        w.Write( 2 ); w.Write( new byte[ 32 ] );
        w.Write( (int)SectionKind.Dialog ); w.Write( 0 ); w.Write( 0 ); w.Write( 0 ); w.Write( 0 );
        // Each section record is five ints, or 20 bytes, so the StringTable's two entries begin at
        // 56 + 2 × 20 = 96.
        w.Write( (int)SectionKind.StringTable ); w.Write( 0 ); w.Write( 2 ); w.Write( 96 ); w.Write( 0 );
        // Each entry is four ints, and its second and third hold the name count and offset of its
        // list: the first list starts at 96 + 2 × 16 = 128, and the second at 152, after 4 + 6 +
        // 14 bytes.
        w.Write( 1 ); w.Write( 2 ); w.Write( 128 ); w.Write( 0 );
        w.Write( 2 ); w.Write( 1 ); w.Write( 152 ); w.Write( 0 );
        foreach( string[] names in new[] { new[] { "OK", "Cancel" }, new[] { "Über" } } )
        {
            w.Write( names.Length );
            foreach( string name in names )
            {
                w.Write( (short)name.Length );
                w.Write( Encoding.Unicode.GetBytes( name ) );
            }
        }
        string path = Path.GetTempFileName();
        File.WriteAllBytes( path, image.ToArray() );
        return new FileInfo( path );
    }

    static ImageInspector Load( short magic, FeatureFlags features )
    {
        ImageInspector inspector = new ImageInspector( WriteImage( magic ) );
        inspector.SetFeatures( features );
        inspector.Load();
        return inspector;
    }

    [Fact]
    public void ListsEveryNameOfTheStringTables()
    {
        Assert.Equal( new[] { "OK", "Cancel", "Über" }, Load( 513, new FeatureFlags( true ) ).GetNames() );
    }

    [Fact]
    public void WrongMagicOrNoFeaturesGiveNoNames()
    {
        Assert.Empty( Load( 512, new FeatureFlags( true ) ).GetNames() );
        Assert.Empty( Load( 513, new FeatureFlags( false ) ).GetNames() );
    }
}
