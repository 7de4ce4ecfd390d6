/*
 * Wraps another stream so that every byte read or written also feeds a ChecksumAccumulator, which
 * reports the running byte count and checksum. Reads can be capped at a given length: once the
 * accumulator's total reaches it, Read returns 0 without touching the base stream. Position
 * reports that total, and seeking or resizing throws. Closing closes the base stream unless
 * leaveOpen is set.
 */
using System;
using System.IO;

public sealed class ChecksumStream : Stream, IDisposable
{
    public long GetTotalBytes()
    {
        return this.accumulator.GetTotalBytes();
    }

    public int GetChecksum()
    {
        return this.accumulator.GetChecksum();
    }

    public bool GetLeaveOpen()
    {
        return this.leaveOpen;
    }

    public void SetLeaveOpen( bool keepstream )
    {
        this.leaveOpen = keepstream;
    }

    /// <summary>
    /// UnsetLength means reads are not capped, and Length then comes from the base stream.
    /// </summary>
    public ChecksumStream( Stream stream, bool leaveOpen ) : this( leaveOpen, UnsetLength, stream, null )
    {
    }

    public ChecksumStream( Stream stream, long length, bool leaveOpen ) : this( leaveOpen, length, stream, null )
    {
    }

    /// <summary>
    /// A null accumulator is replaced by a new one, so accumulator is never null after
    /// construction.
    /// </summary>
    ChecksumStream( bool leaveOpen, long length, Stream stream, ChecksumAccumulator accumulator ) 
    {
        this.baseStream = stream;
        this.accumulator = accumulator ?? new ChecksumAccumulator();
        this.length = length;
        this.leaveOpen = leaveOpen;
    }

    public override int Read( byte[] bfr, int pos, int nmbr)
    {
        int toRead = nmbr;

        if( this.length != UnsetLength )
        {
            if(this.accumulator.GetTotalBytes() >= this.length)
            {
                return 0;
            }

            // Shrinks the request to what the cap still allows: with length 100, a total of 90 and
            // nmbr 50, ned is 10 and only 10 bytes are requested. The int cast cannot overflow
            // because it only runs when ned is below nmbr, which is an int.
            long ned = this.length - this.accumulator.GetTotalBytes();
            if(ned < nmbr)
                toRead = (int)ned;
        }

        int rlen = this.baseStream.Read(bfr, pos, toRead);

        // Only bytes actually returned are counted, so a short read or end of stream (0) leaves
        // the checksum unchanged.
        if(rlen > 0)
        {
            this.accumulator.Update( bfr, pos, rlen );
        }

        return(rlen);
    }

    public override void Write(byte[] bfr, int pos, int nmbr)
    {
        if(nmbr > 0)
        {
            // The accumulator is updated before the base write, so those bytes are counted even if
            // the write then throws.
            this.accumulator.Update(bfr, pos, nmbr);
        }

        this.baseStream.Write(bfr, pos, nmbr);
    }

    public override bool CanRead => (this.baseStream.CanRead);
    public override bool CanSeek => (false);
    public override bool CanWrite => (this.baseStream.CanWrite);
    public override void Flush() { this.baseStream.Flush(); }
    public override long Length =>( ( ( this.length == UnsetLength )  ? this.baseStream.Length  : this.length ) );

    public override long Position
    {
        get { return this.accumulator.GetTotalBytes(); }
        set { throw new NotSupportedException(); }
    }
    public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
    public override void SetLength(long value) { throw new NotSupportedException(); }
    /// <summary>
    /// The explicit interface method sends Dispose through Close, so leaveOpen is honoured here
    /// too.
    /// </summary>
    void IDisposable.Dispose() { Close(); }

    public override void Close()
    {
        base.Close();

        if(!this.leaveOpen)
        {
            this.baseStream.Close();
        }
    }

    internal Stream baseStream = null;
    private ChecksumAccumulator accumulator = null;
    private bool leaveOpen = false;
    /// <summary>
    /// A negative sentinel that cannot be a real length.
    /// </summary>
    private const long UnsetLength = -99;
    private long length = UnsetLength;
}
