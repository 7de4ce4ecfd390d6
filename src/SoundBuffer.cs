// Ignores Dispose, so the joined sound outlives its WaveFileWriter; Release() disposes it for real.
internal sealed class SoundBuffer : NAudio.Utils.IgnoreDisposeStream {
 public SoundBuffer(System.IO.Stream stream) : base(stream) {}
 public void Release()
 {SourceStream.Dispose();}
}
