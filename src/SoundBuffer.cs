// Ignores Dispose, so the joined sound outlives its WaveFileWriter; axr() releases it for real.
internal sealed class dt : NAudio.Utils.IgnoreDisposeStream {
 public dt(System.IO.Stream stream) : base(stream) {}
 public void axr()
 {SourceStream.Dispose();}
}
