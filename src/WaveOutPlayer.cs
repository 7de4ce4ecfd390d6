/*
 * Wraps a WaveOutEvent so a caller can play a source and block until it stops. The PlaybackStopped
 * handler sets an auto-reset event that PlayAndWait waits on, and SetSource must run before
 * PlayAndWait.
 */
using NAudio.Wave; //NuGet Package
using System.Threading;

internal sealed class WaveOutPlayer : System.IDisposable {
 readonly WaveOutEvent waveOut; //this class is disposable
 readonly AutoResetEvent playbackEnded; //this class is disposable
 public WaveOutPlayer() {
 playbackEnded=new AutoResetEvent(false);
 waveOut=new WaveOutEvent();
 waveOut.PlaybackStopped+=delegate {playbackEnded.Set();};
 }
 public void SetSource(IWaveProvider provider)
 {waveOut.Init(provider);}
 public void PlayAndWait()
 {
 waveOut.Play();
 //block until playback ends
 playbackEnded.WaitOne();
 }
 public int GetDeviceNumber()
 {return waveOut.DeviceNumber;}
 public void SetDeviceNumber(int deviceNumber)
 {waveOut.DeviceNumber=deviceNumber;}
 public void Dispose()
 {
 waveOut.Dispose();
 playbackEnded.Dispose();
 }
}
