/// <summary>
/// Keeps a running CRC-32 and byte count over the blocks passed to Update, which hands each block
/// to one Ionic.Crc.CRC32 instance that holds the state.
/// </summary>
sealed class ChecksumAccumulator
{
    public long GetTotalBytes()
    {
        return this.crc.TotalBytesRead;
    }

    public int GetChecksum()
    {
        return this.crc.Crc32Result;
    }

    public void Update( byte[] bfr, int pos, int nmbr )
    {
        this.crc.SlurpBlock( bfr, pos, nmbr );
    }

    private readonly Ionic.Crc.CRC32 crc = new Ionic.Crc.CRC32();
}
