/*
 * Tests ChecksumStream with the nine ASCII digits, whose CRC-32 is the standard check value
 * 0xCBF43926. Reading and writing must both give that checksum and a count of 9 bytes. A length
 * limit must cap reads. The leaveOpen flag decides whether Close also closes the base stream.
 */
using System.IO;
using System.Text;
using Xunit;

public class ChecksumStreamTests
{
    static readonly byte[] Digits = Encoding.ASCII.GetBytes( "123456789" );
    /// <summary>
    /// The cast must be unchecked because 0xCBF43926 is larger than int.MaxValue, so GetChecksum is
    /// expected to return it as a negative int.
    /// </summary>
    const int DigitsCrc = unchecked( (int)0xCBF43926 );

    [Fact]
    public void ReadAndWriteGiveTheCrc32AndByteCount()
    {
        ChecksumStream reader = new ChecksumStream( new MemoryStream( Digits ), false );
        reader.CopyTo( new MemoryStream() );
        Assert.Equal( DigitsCrc, reader.GetChecksum() );
        Assert.Equal( 9, reader.GetTotalBytes() );

        MemoryStream target = new MemoryStream();
        ChecksumStream writer = new ChecksumStream( target, true );
        writer.Write( Digits, 0, Digits.Length );
        Assert.Equal( DigitsCrc, writer.GetChecksum() );
        Assert.Equal( 9, writer.GetTotalBytes() );
        Assert.Equal( Digits, target.ToArray() );
    }

    [Fact]
    public void LengthLimitStopsReading()
    {
        // With a limit of 4, the first 9-byte read returns only "1234" and the next read returns
        // 0, as it would at the end of the stream.
        ChecksumStream stream = new ChecksumStream( new MemoryStream( Digits ), 4, false );
        byte[] bfr = new byte[ 9 ];
        Assert.Equal( 4, stream.Read( bfr, 0, 9 ) );
        Assert.Equal( 0, stream.Read( bfr, 0, 9 ) );
        Assert.Equal( 4, stream.GetTotalBytes() );
    }

    [Fact]
    public void CloseClosesTheBaseStreamUnlessLeaveOpen()
    {
        MemoryStream closed = new MemoryStream( Digits );
        new ChecksumStream( closed, false ).Close();
        // A closed MemoryStream reports CanRead as false, which is how the test sees the close.
        Assert.False( closed.CanRead );

        MemoryStream kept = new MemoryStream( Digits );
        new ChecksumStream( kept, true ).Close();
        Assert.True( kept.CanRead );
    }
}
